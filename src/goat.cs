/*
 * Drives one goat piece in the scene. It knows its board index, glides to a new cell with an eased
 * tween and shows selection visuals. The visuals are a spiral under the goat and one marker circle
 * per legal destination, taken from newGameController.getLegalActionsGoat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class goat : MonoBehaviour
{
    public int index;

    /// <summary>
    /// The length of a move animation, in seconds.
    /// </summary>
    private const float time = 1;
    float startTime;

    Vector3 startPosition;
    Vector3 endPosition;

    private List<int[]> actions;
    public GameObject circleprefab;
    List<GameObject> circles = new List<GameObject>();

    public GameObject spiral;
    // Start is called before the first frame update
    void Start()
    {
        // The prefab reference is replaced by its own hidden instance, so each goat owns one
        // spiral.
        spiral = Instantiate(spiral, spiral.transform.position, spiral.transform.rotation);
        spiral.SetActive(false);
        startTime = Time.time;
        startPosition = transform.position;
        endPosition = startPosition;
    }

    public void setIndex(int i)
    {
        index = i;
    }

    public int getIndex()
    {
        return index;
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns the elapsed fraction of the move, clamped at 1. Halfway through a 1-second move it
    /// returns 0.5.
    /// </summary>
    float DeltaTime()
    {
        float diff = Time.time - startTime;
        if (diff < time)
            return diff / time;
        else
            return 1;
    }

    /// <summary>
    /// The progress is squared, so the goat starts slowly and speeds up. At 0.5 elapsed it has
    /// covered 0.25 of the distance. The loop ends once DeltaTime returns exactly 1.
    /// </summary>
    IEnumerator tween()
    {
        float delta = DeltaTime();
        while (delta != 1)
        {
            delta = DeltaTime();
            transform.position = Vector3.Lerp(startPosition, endPosition, delta * delta);
            yield return null;
        }
    }

    /// <summary>
    /// The index changes at once, before the glide finishes. Any selection circles are removed.
    /// </summary>
    public void move(int dest)
    {
        index = dest;
        startTime = Time.time;
        startPosition = transform.position;
        endPosition = newGameController.indexToVector(dest);
        StartCoroutine("tween");
        deselect();
    }

    private void deselect()
    {
        spiral.SetActive(false);
        foreach(GameObject item in circles)
        {
            DestroyImmediate(item);
        }
        circles.Clear();
    }

    public void showGUI()
    {
        foreach (int[] item in newGameController.getLegalActionsGoat(index))
        {
            Vector3 position = newGameController.indexToVector(item[2]);
            // Circles are placed slightly above the board and tagged with the destination cell, so
            // a tapped marker reports where to move.
            position.y = 0.05f;
            GameObject g = Instantiate(circleprefab, position, circleprefab.transform.rotation);
            g.GetComponent<marker>().setIndex(item[2]);

            circles.Add(g);
        }
    }


    public void select()
    {
        showGUI();
        spiral.SetActive(true);
        spiral.transform.position = gameObject.transform.position;
    }

    /// <summary>
    /// Hides the spiral and destroys every destination circle, leaving the list empty.
    /// </summary>
    public void deleteGUI()
    {
        spiral.SetActive(false);
        foreach (GameObject item in circles)
        {
            DestroyImmediate(item);
        }
        circles.Clear();
    }

}
