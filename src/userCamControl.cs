/*
 * Lets the player orbit and zoom the camera. A two-finger pinch moves the camera's height between
 * 7 and 17, and a mouse drag rotates it. Drag angles are measured from the drag's starting point
 * and added to the angles held when it began. On any frame with two touches, rotation is skipped.
 */
using UnityEngine;

public class userCamControl : MonoBehaviour
{
    Vector3 firstpoint,secondpoint;
    float xAngle = 0.0f; //angle for axes x for rotation
    float yAngle = 0.0f;
    float xAngTemp = 0.0f; //temp variable for angle
    float yAngTemp = 0.0f;
    float zoomMax = 17;
    float zoomMin = 7;

    // Start is called before the first frame update
    void Start()
    {
        // xAngle takes the rotation about y (yaw) and yAngle the rotation about x (pitch), and
        // they are passed back in that order below.
        Vector3 rot = transform.rotation.eulerAngles;
        xAngle = rot.y;
        yAngle = rot.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 2) {
            Touch touchZero = Input.GetTouch (0);
            Touch touchOne = Input.GetTouch (1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

            float difference = currentMagnitude - prevMagnitude;
            // For example, spreading the fingers from 200 to 300 px apart gives an increment of 1,
            // which lowers the camera by 1 unit within the clamp.
            zoom (difference * 0.01f);
            return;
        }
        if (Input.GetMouseButtonDown (0)) {
            firstpoint = Input.mousePosition;
            xAngTemp = xAngle;
            yAngTemp = yAngle;
        }
        if (Input.GetMouseButton (0)) {
            secondpoint = Input.mousePosition;
            // Dragging across the full screen width turns the yaw by 180 degrees. Dragging the
            // full height upward reduces the pitch by 90 degrees.
            xAngle = xAngTemp + ((secondpoint.x - firstpoint.x) * 180.0f) / Screen.width;
            yAngle = yAngTemp - ((secondpoint.y - firstpoint.y) * 90.0f) / Screen.height;
            transform.rotation = Quaternion.Euler (yAngle, xAngle, 0.0f);
        }
    }

    void zoom(float increment){
        Vector3 finish = transform.position;
        // Only height changes, clamped to [7, 17], so spreading the fingers brings the camera down
        // toward the board.
        finish.y=Mathf.Clamp (finish.y - increment, zoomMin, zoomMax);
        transform.position = finish;
    }
}
