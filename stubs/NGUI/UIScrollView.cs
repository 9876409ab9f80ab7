// Replaces NGUI for running the UI scripts outside Unity: a scroll view that moves its own
// position by drags and the scroll wheel along its movement axis, and the layout components.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;
    public float scrollWheelFactor = 0.25f;

    bool mPressed = false;

    public void Press(bool pressed)
    {
        mPressed = pressed;
    }

    /// <summary>
    /// Moves by the current touch's delta while pressed.
    /// </summary>
    public void Drag()
    {
        if (!mPressed)
            return;

        Vector2 delta = UICamera.currentTouch.delta;
        Move(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y);
    }

    public void Scroll(float delta)
    {
        float amount = delta * scrollWheelFactor;
        if (movement == Movement.Horizontal)
            Move(amount, 0f);
        else
            Move(0f, amount);
    }

    void Move(float x, float y)
    {
        transform.localPosition = transform.localPosition + new Vector3(x, y, 0f);
    }
}

public class UIGrid : MonoBehaviour { }

public class UITable : MonoBehaviour
{
    public bool repositionNow = false;
}
