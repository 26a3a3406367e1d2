using UnityEngine;

/// <summary>Touches, with the mouse standing for one finger where the device has no touch screen.</summary>
public static class InputEx
{
    public struct TouchEx
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    public static int exTouchCount()
    {
        return Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) ? 1 : 0;
    }

    public static TouchEx exGetTouch(int index)
    {
        TouchEx touch = new TouchEx();
        touch.position = Input.mousePosition;
        touch.phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : (Input.GetMouseButtonUp(0) ? TouchPhase.Ended : TouchPhase.Moved);
        return touch;
    }
}
