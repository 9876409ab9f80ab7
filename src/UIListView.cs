using UnityEngine;
using System;
using Assistant;

internal enum DebugLevel
{
    Log = 1,
    Warning = 2,
    Error = 3,
    Exception = 4,
}

/// <summary>
/// The two special modes are negative so that zero and positive values stay free.
/// </summary>
internal enum PoolGrowMode
{
    Stop = -2,
    Add = -1,
    Multiple = 0,
}

/// <summary>
/// Called for each item that is bound to data; index is the item's position in the list.
/// </summary>
public delegate bool UIDataBindHandler(UIListView sender, GameObject go, int index);

/// <summary>
/// Holds the UIListViewItems under it: hands itself on to them, binds them to data by index and
/// reports their selection.
/// </summary>
public class UIListView : MonoBehaviour
{
    public UIDataBindHandler onBindData = null;
    public Action<UIListViewItem, int> onSelect = null;
    public Action<UIListViewItem, int> onDoubleClick = null;

    UIListViewItem[] items = new UIListViewItem[0];
    int selectIndex_ = -1;

    protected void Awake()
    {
        // Inactive children are included, and each item's index is its position in this array.
        items = GetComponentsInChildren<UIListViewItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].listView = this;
            items[i].itemIndex = i;
            items[i].Initialize(this, items[i].gameObject);
        }
        BindData();
    }

    /// <summary>
    /// Binds every item again; an item whose BindData or onBindData returns false is hidden.
    /// </summary>
    public void BindData()
    {
        for (int i = 0; i < items.Length; i++)
        {
            GameObject go = items[i].gameObject;
            bool show = items[i].BindData(go, items[i].itemIndex);
            if (onBindData != null && !onBindData(this, go, items[i].itemIndex))
                show = false;
            go.SetActive(show);
        }
    }

    public void NotifySelectItem(UIListViewItem item)
    {
        selectIndex_ = item.itemIndex;
        if (onSelect != null)
            onSelect(item, selectIndex_);
    }

    public void NotifyDoubleClickItem(UIListViewItem item)
    {
        if (onDoubleClick != null)
            onDoubleClick(item, item.itemIndex);
    }

    public int selectIndex
    {
        get { return selectIndex_; }
    }
}
