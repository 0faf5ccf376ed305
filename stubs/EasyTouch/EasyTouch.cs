// Stand-in for EasyTouch: the touch events the game listens to. No touch device is read here, so no event
// is ever raised.
using System;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum SwipeDirection { Left, Right, Up, UpLeft, UpRight, Other }

    public delegate void SimpleTapHandler(Gesture gesture);

#pragma warning disable CS0067 // no touch device: never raised
    public static event SimpleTapHandler On_SimpleTap;
    public static event Action<Gesture> On_TouchStart;
    public static event Action<Gesture> On_TouchDown;
    public static event Action<Gesture> On_TouchUp;
    public static event Action<Gesture> On_Swipe;
    public static event Action<Gesture> On_SwipeEnd;
    public static event Action<Gesture> On_DragStart;
    public static event Action<Gesture> On_Drag;
    public static event Action<Gesture> On_DragEnd;
#pragma warning restore CS0067
}

/// <summary>Stand-in for EasyTouch's Gesture: what one touch event tells.</summary>
public class Gesture
{
    public int fingerIndex;
    public Vector2 position;
    public Vector2 startPosition;
    public float actionTime;
    public float swipeLength;
    public EasyTouch.SwipeDirection swipe;
    public GameObject pickedObject;

    /// <summary>The touch at the depth of the given point (no camera projection in the stand-in).</summary>
    public Vector3 GetTouchToWorldPoint(Vector3 position3D) { return new Vector3(position.x, position.y, position3D.z); }
}
