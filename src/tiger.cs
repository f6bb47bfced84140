/*
 * Represents one tiger piece. It stores its board index, shows a spiral and destination markers
 * when selected, and animates moves. select builds markers from getLegalActionsTiger for the
 * current index, and each marker stores its destination so the controller can match a click. move
 * updates the index at once, then tween eases the position over one second while is_moving keeps
 * the controller from accepting tiger clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class tiger : MonoBehaviour
{
    int index;
    public GameObject circleprefab;
    public GameObject spiral;
    public List<GameObject> circles = new List<GameObject>();
    Vector3 endPosition, startPosition;
    float startTime;
    const float time=1f;
    public bool is_moving = false;

    // Start is called before the first frame update
    void Start()
    {
        // The field is replaced by its own instance, so later calls affect the copy, not the
        // prefab.
        spiral = Instantiate (spiral, spiral.transform.position, spiral.transform.rotation);
        spiral.SetActive (false);
        startTime = Time.time;
        startPosition = transform.position;
        endPosition = startPosition;
    }

    /// <summary>
    /// Returns elapsed time as a fraction of the one-second move, clamped to exactly 1, which lets
    /// tween's equality check end the loop.
    /// </summary>
    float DeltaTime(){
        float diff = Time.time - startTime;
        if(diff<time){
            return diff/time;
        }
        return 1f;
    }

    IEnumerator tween(){
        float delta = DeltaTime ();
        while (delta != 1f) {
            delta = DeltaTime ();
            // Squaring delta eases the motion in. At half the time, the piece has covered a
            // quarter of the distance.
            transform.position = Vector3.Lerp (startPosition, endPosition, delta * delta);
            yield return null;
        }
        is_moving = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setMainIndex(int i){
        index = i;
    }

    public int getIndex(){
        return index;
    }

    public void select(){
        showGUI ();
        spiral.SetActive (true);
        spiral.transform.position = this.gameObject.transform.position;
    }

    public void move(int dest){        
        index = dest;

        startTime = Time.time;
        startPosition = transform.position;
        endPosition = newGameController.indexToVector (dest);
        is_moving = true;
        StartCoroutine ("tween");

        // Deselecting right after starting the tween hides the spiral and clears this tiger's
        // markers.
        deselect ();
    }

    public void showGUI(){
        List<int[]> dest = newGameController.getLegalActionsTiger (index);
        foreach (int[] n in dest) {
            Vector3 position = newGameController.indexToVector (n [2]);
            // Markers are lifted to y = 0.05 so they sit just above the board.
            position.y = 0.05f;
            GameObject circle = Instantiate (circleprefab, position, circleprefab.transform.rotation);
            circle.GetComponent<marker> ().setIndex (n[2]);
            circles.Add (circle);
        }
    }

    public void deselect(){
        spiral.SetActive (false);
        foreach (GameObject obj in circles) {
            // Immediate destruction removes markers within the same frame, before any new
            // selection creates more.
            DestroyImmediate (obj);
        }
        circles.Clear ();
    }

}
