using UnityEngine;

/// <summary>
/// An on-screen touch button over a GUI rect (top-left origin); touch positions have a bottom-left
/// origin, so y is turned over before the test.
/// </summary>
public class TouchScreenVal
{
    private Rect rect;

    public TouchScreenVal(Rect rect)
    {
        this.rect = rect;
    }

    // True while any touch is held inside the rect.
    public bool OnTouchPress()
    {
        return Touched(false);
    }

    // True only on the frame a touch begins inside the rect.
    public bool OnTouchPressed()
    {
        return Touched(true);
    }

    private bool Touched(bool beganOnly)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if ((!beganOnly || touch.phase == TouchPhase.Began) && rect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                return true;
        }
        return false;
    }
}
