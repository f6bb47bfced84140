/*
 * Plays one of three assigned clips on this object's AudioSource. Each call swaps the clip and
 * restarts playback, which cuts off any sound still playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip movingClip;
    public AudioClip killClip;
    public AudioClip endClip;
    AudioSource source { get { return GetComponent<AudioSource> (); } }

    public void playMoveSound(){
        source.clip = movingClip;
        source.Play ();
    }

    public void playKillSound(){
        source.clip = killClip;
        source.Play ();
    }

    public void playEndSound(){
        source.clip = endClip;
        source.Play ();
    }
}
