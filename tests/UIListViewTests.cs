/*
 * Builds list views the way a scene lays them out and checks them through NGUI messages sent with
 * UICamera.Notify: binding and naming items, reporting clicks, moving the container on drags and
 * scrolls, hiding refused items and ignoring excluded ones.
 */
using UnityEngine;
using Xunit;

public class UIListViewTests
{
    class NamedItem : UIListViewItem
    {
        public int inits;
        public bool show = true;

        /// <summary>
        /// Counts Initialize calls; BindData renames the object after its index and returns show,
        /// so a test can make binding refuse.
        /// </summary>
        public override void Initialize(UIListView listView, GameObject go) { inits++; }

        public override bool BindData(GameObject go, int index)
        {
            go.name = "Item" + index;
            return show;
        }
    }

    /// <summary>
    /// A list as a scene holds it: items under a container and list view on one object, each item
    /// selectable and draggable with exclude cleared. Start is sent as the host does.
    /// </summary>
    static UIListView List(UIScrollView.Movement movement, int count)
    {
        // The items are children of the list object itself, so Item finds them by child index and
        // moving list.transform moves them all.
        GameObject go = Scene.Child(new GameObject("Window"), "List");
        for (int i = 0; i < count; i++)
        {
            GameObject item = Scene.Child(go, "Unbound");
            item.AddComponent<NamedItem>();
            item.AddComponent<UIListViewSelectable>().exclude = false;
            item.AddComponent<UIListViewDraggable>().exclude = false;
        }
        go.AddComponent<UIListViewContainer>().movement = movement;
        UIListView list = go.AddComponent<UIListView>();
        // Sending Start from the root binds the items, renaming each "Unbound" object to "Item"
        // plus its index.
        go.transform.root.gameObject.BroadcastMessage("Start");
        return list;
    }

    static GameObject Item(UIListView list, int index)
    {
        return list.transform.GetChild(index).gameObject;
    }

    /// <summary>
    /// Presses, sets the touch delta, drags by it and releases, then returns the container's local
    /// position.
    /// </summary>
    static Vector3 Drag(UIListView list, GameObject item, float x, float y)
    {
        UICamera.Notify(item, "OnPress", true);
        UICamera.currentTouch.delta = new Vector2(x, y);
        UICamera.Notify(item, "OnDrag", UICamera.currentTouch.delta);
        UICamera.Notify(item, "OnPress", false);
        return list.transform.localPosition;
    }

    [Fact]
    public void ItemsAreHandedTheListBoundAndReportClicks()
    {
        UIListView list = List(UIScrollView.Movement.Vertical, 3);
        NamedItem second = Item(list, 1).GetComponent<NamedItem>();
        // Binding hands each item its list and index and runs Initialize once.
        Assert.Same(list, second.listView);
        Assert.Equal(1, second.itemIndex);
        Assert.Equal(1, second.inits);
        Assert.Equal("Item1", second.name);

        string reported = null;
        list.onSelect = (item, index) => reported = "select " + item.name + " " + index;
        list.onDoubleClick = (item, index) => reported = "double " + item.name + " " + index;
        // A click reports through onSelect and sets selectIndex; a double click reports through
        // onDoubleClick.
        UICamera.Notify(second.gameObject, "OnClick", null);
        Assert.Equal("select Item1 1", reported);
        Assert.Equal(1, list.selectIndex);
        UICamera.Notify(Item(list, 2), "OnDoubleClick", null);
        Assert.Equal("double Item2 2", reported);
    }

    [Fact]
    public void PressDragAndScrollMoveTheContainerAlongItsAxis()
    {
        UIListView list = List(UIScrollView.Movement.Vertical, 2);

        // On a vertical list only the y part of the (5, 30) drag moves the container; the scroll
        // of 40 is expected to leave it at y 40, not 30 plus 40.
        Assert.Equal(new Vector3(0f, 30f, 0f), Drag(list, Item(list, 0), 5f, 30f));
        UICamera.Notify(Item(list, 1), "OnScroll", 40f);
        Assert.Equal(new Vector3(0f, 40f, 0f), list.transform.localPosition);
    }

    [Fact]
    public void AnItemWhoseBindDataOrHandlerRefusesIsHidden()
    {
        UIListView list = List(UIScrollView.Movement.Vertical, 3);
        Item(list, 0).GetComponent<NamedItem>().show = false;
        // Item 0 refuses through its own BindData and item 1 through onBindData; either refusal
        // hides the item, while item 2, accepted by both, stays active.
        list.onBindData = (sender, go, index) => index != 1;

        list.BindData();
        Assert.False(Item(list, 0).activeSelf);
        Assert.False(Item(list, 1).activeSelf);
        Assert.True(Item(list, 2).activeSelf);
    }

    [Fact]
    public void ExcludedItemsForwardNothing()
    {
        UIListView list = List(UIScrollView.Movement.Vertical, 1);
        GameObject item = Item(list, 0);
        // With exclude set, neither component forwards clicks, double clicks, scrolls or drags to
        // the list.
        item.GetComponent<UIListViewSelectable>().exclude = true;
        item.GetComponent<UIListViewDraggable>().exclude = true;
        bool reported = false;
        list.onSelect = (i, index) => reported = true;
        list.onDoubleClick = (i, index) => reported = true;

        UICamera.Notify(item, "OnClick", null);
        UICamera.Notify(item, "OnDoubleClick", null);
        UICamera.Notify(item, "OnScroll", 40f);
        Assert.False(reported);
        Assert.Equal(Vector3.zero, Drag(list, item, 0f, 30f));
    }

    [Fact]
    public void ACrossAxisDragDoesNotMoveTheContainer()
    {
        UIListView vertical = List(UIScrollView.Movement.Vertical, 1);
        // A drag mostly across the list's axis moves nothing, not even its small along-axis part;
        // the horizontal list moves only for (30, 5), by its x part.
        Assert.Equal(Vector3.zero, Drag(vertical, Item(vertical, 0), 30f, 5f));

        UIListView horizontal = List(UIScrollView.Movement.Horizontal, 1);
        Assert.Equal(Vector3.zero, Drag(horizontal, Item(horizontal, 0), 5f, 30f));
        Assert.Equal(new Vector3(30f, 0f, 0f), Drag(horizontal, Item(horizontal, 0), 30f, 5f));
    }
}
