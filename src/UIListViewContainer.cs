using UnityEngine;

/// <summary>
/// The list's scroll view; UIListViewDraggable finds it in its parents and drives it.
/// </summary>
public class UIListViewContainer : UIScrollView
{
    /// <summary>
    /// True when the drag runs along the movement axis.
    /// </summary>
    public bool CanDrag(Vector2 delta)
    {
        if (movement == Movement.Horizontal)
            return Mathf.Abs(delta.x) >= Mathf.Abs(delta.y);
        if (movement == Movement.Vertical)
            return Mathf.Abs(delta.y) >= Mathf.Abs(delta.x);
        return true;
    }
}
