using System;
using UnityEngine;

public enum SwipeDirection { Left, Right }

public struct SwipeData
{
    public SwipeDirection Direction;
}

/// <summary>
/// Reads a one-finger drag as userCamControl reads one and, on release, raises OnSwipe with the
/// side it moved to. A drag shorter than minDistance pixels is a tap, not a swipe.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public static event Action<SwipeData> OnSwipe;
    [SerializeField]
    private float minDistance = 20f;
    Vector3 firstpoint;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstpoint = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            float distance = Input.mousePosition.x - firstpoint.x;
            if (Mathf.Abs(distance) > minDistance && OnSwipe != null)
            {
                SwipeData data = new SwipeData();
                data.Direction = distance > 0 ? SwipeDirection.Right : SwipeDirection.Left;
                OnSwipe(data);
            }
        }
    }
}
