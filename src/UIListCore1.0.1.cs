/*
 * Defines shared pieces of a list view driven by NGUI events. Point is a serializable integer pair
 * compared by value. UIListViewItem is the base for rows, with overridable binding and
 * initialization hooks, and it forwards selection and double clicks to its UIListView.
 * UIListViewSelectable and UIListViewDraggable sit on child objects, look up their item or
 * container among their parents in Start, and relay NGUI click, press, drag and scroll messages
 * unless excluded.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct Point
{
    /// <summary>
    /// Initializes a new instance of the Point struct.
    /// </summary>
    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public int x;

    public int y;

    public override bool Equals(object obj)
    {
        return this == (Point)obj;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return "x=" + x + ", y=" + y;
    }

    /// <summary>
    /// Equality compares both coordinates, and != is its exact negation.
    /// </summary>
    public static bool operator ==(Point p1, Point p2)
    {
        return p1.x == p2.x && p1.y == p2.y;
    }

    public static bool operator !=(Point p1, Point p2)
    {
        return p1.x != p2.x || p1.y != p2.y;
    }
}

[HideInInspector]
public class UIListViewItem : MonoBehaviour
{
    /// <summary>
    /// Starts at -1 and, like listView, is excluded from Unity serialization.
    /// </summary>
    [NonSerialized]
    public int itemIndex = -1;

    [NonSerialized]
    public UIListView listView = null;

    /// <summary>
    /// The default binding reports success without doing anything, and subclasses override it.
    /// </summary>
    public virtual bool BindData(GameObject go, int index)
    {
        return true;
    }

    public virtual void Initialize(UIListView listView, GameObject go)
    {
    }

    /// <summary>
    /// Both notifications are dropped without effect when no listView is set.
    /// </summary>
    public virtual void NotifySelectItem()
    {
        if (listView != null)
        {
            listView.NotifySelectItem(this);
        }
    }

    public virtual void NotifyDoubleClickItem()
    {
        if (listView != null)
        {
            listView.NotifyDoubleClickItem(this);
        }
    }
}

public class UIListViewSplitBar : UIListViewItem
{
    public Vector2 size = Vector2.zero;
}

public class UIListViewSelectable : MonoBehaviour
{
    /// <summary>
    /// Defaults to true, so clicks are ignored until exclude is cleared.
    /// </summary>
    public bool exclude = true;

    internal UIListViewItem listViewItem = null;

    protected void Start()
    {
        if (listViewItem == null)
        {
            // Looks upward for the nearest UIListViewItem, unless one was already assigned.
            listViewItem = NGUITools.FindInParents<UIListViewItem>(this.transform);
        }
    }

    private void OnClick()
    {
        if (listViewItem != null && !exclude)
        {
            listViewItem.NotifySelectItem();
        }
    }

    private void OnDoubleClick()
    {
        if (listViewItem != null && !exclude)
        {
            listViewItem.NotifyDoubleClickItem();
        }
    }
}

[ExecuteInEditMode]
public class UIListViewDraggable : MonoBehaviour
{
    /// <summary>
    /// As in UIListViewSelectable, the default of true blocks all forwarding.
    /// </summary>
    public bool exclude = true;

    internal UIListViewContainer listViewContainer = null;

    protected void Start()
    {
        if (listViewContainer == null)
        {
            listViewContainer = NGUITools.FindInParents<UIListViewContainer>(this.gameObject);
        }
    }

    private void OnPress(bool pressed)
    {
        if (!exclude && enabled && NGUITools.GetActive(gameObject) && listViewContainer != null)
        {
            listViewContainer.Press(pressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        // Drag is forwarded only when the container's CanDrag accepts the delta, and Drag itself
        // receives no delta.
        if (!exclude && enabled && NGUITools.GetActive(gameObject) && listViewContainer != null && listViewContainer.CanDrag(delta))
        {
            listViewContainer.Drag();
        }
    }

    private void OnScroll(float delta)
    {
        if (!exclude && enabled && NGUITools.GetActive(gameObject) && listViewContainer != null)
        {
            listViewContainer.Scroll(delta);
        }
    }
}
