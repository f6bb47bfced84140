/*
 * Moves the camera smoothly toward a target position. moveRight and moveLeft shift the target's x
 * by 10 units, and moveUsingIndex sets it directly. Update covers part of the remaining distance
 * every frame.
 */
using UnityEngine;

public class SelectionSceneCamera : MonoBehaviour
{
    Vector3 currentPosition, finishPosition;
    const float speed = 2.0f;

    private void Awake() {
        currentPosition = transform.position;
        finishPosition = currentPosition;
    }

    private void Update() {
        // With t = deltaTime * 2, each frame covers a fixed share of the remaining gap, about 3.3%
        // at 60 fps, so the camera slows down as it gets close.
        transform.position = Vector3.Lerp (transform.position, finishPosition, Time.deltaTime * speed);
    }

    public void moveRight()
    {
        finishPosition = new Vector3 (finishPosition.x + 10f, finishPosition.y, finishPosition.z);
    }

    public void moveLeft(){
        finishPosition = new Vector3 (finishPosition.x - 10f, finishPosition.y, finishPosition.z);
    }

    public void moveUsingIndex(int i){
        // This sets an absolute x rather than shifting it. Index 3 gives x = 30, the same as three
        // moveRight calls starting from x = 0.
        finishPosition = new Vector3 (10f * i, finishPosition.y, finishPosition.z);
    }
}
