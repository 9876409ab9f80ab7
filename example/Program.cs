/*
 * Main hangs a button, a three-tab strip, a group of two titles each owning a two-tab sub-strip,
 * and a three-item list under a root carrying MainWindow, and fills their private fields through
 * SetField. It broadcasts Start once over the finished tree and only then sends input through
 * UICamera.Notify. Every delegate it registers prints what it receives, so the console output
 * traces each event.
 */
using System;
using System.Reflection;
using UISystem.Controls;
using UnityEngine;

/// <summary>
/// The game's own window class.
/// </summary>
class MainWindow : CGameUIBase { }

class WindowButton : CUIBehaviour
{
    public override void Initialize()
    {
        // The window name is looked up each time the click fires. In Main the root object, which
        // carries MainWindow, is named "MainWindow".
        AddEvent(UIEventType.Click, () => Console.WriteLine("Button clicked in window " + GetRoot<MainWindow>().name));
    }
}

class NameItem : UIListViewItem
{
    static readonly string[] names = { "Sword", "Shield", "Potion" };

    public override bool BindData(GameObject go, int index)
    {
        // Index picks from the fixed three-name array, so an index of 3 or more throws; Main
        // builds exactly three items.
        go.name = names[index];
        return true;
    }
}

/// <summary>
/// Plays the host's part: builds one window as a scene would, starts it as Unity does before the
/// first frame, and delivers input as NGUI's event system does.
/// </summary>
static class Program
{
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // Fills a private [SerializeField] field, as Unity's scene loader does.
    static void SetField(object target, string field, object value)
    {
        // GetField with these flags misses private fields declared on a base class. Such a field,
        // or a wrong name, gives null, and the call then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static UITabControl TabStrip(GameObject parent, string name, int count)
    {
        GameObject strip = Child(parent, name);
        strip.AddComponent<UIGrid>();
        for (int i = 0; i < count; i++)
        {
            GameObject tab = Child(strip, name + i);
            tab.AddComponent<Collider>();
            UITabItem item = tab.AddComponent<UITabItem>();
            SetField(item, "_checked", Child(tab, "checked"));
            SetField(item, "_unCkecked", Child(tab, "unchecked"));
        }
        // UITabControl is added after all its tabs. Because the stub runs Awake inside
        // AddComponent, its Awake already finds them.
        return strip.AddComponent<UITabControl>();
    }

    static void Main()
    {
        GameObject root = new GameObject("MainWindow");
        root.AddComponent<MainWindow>();

        GameObject button = Child(root, "Button");
        CUIBehaviour.AddComponent<WindowButton>(button);

        UITabControl tabs = TabStrip(root, "Tab", 3);
        tabs.onSelect = (item, index) => Console.WriteLine("Tab strip selected tab " + index + " (" + item.name + ")");

        GameObject groupObject = Child(root, "Group");
        for (int i = 0; i < 2; i++)
        {
            GameObject title = Child(groupObject, "Title" + i);
            GameObject subTabRoot = Child(title, "SubTabs");
            UITabControl subTabs = TabStrip(subTabRoot, "SubTab" + i + "-", 2);
            UITabGroupItem groupItem = title.AddComponent<UITabGroupItem>();
            // These two fields are set after AddComponent has already run the item's Awake, so
            // only Start and later calls see them.
            groupItem.tabControl = subTabs;
            SetField(groupItem, "subTabRoot", subTabRoot);
        }
        groupObject.AddComponent<UITable>();
        UITabGroupControl group = groupObject.AddComponent<UITabGroupControl>();
        group.onSelectTitle = (index, item) => Console.WriteLine("Group opened title " + index + " (" + item.name + "): " + item.isOpen);
        group.onSelect = (index, item, subIndex, tab) => Console.WriteLine("Group title " + index + " selected sub-tab " + subIndex + " (" + tab.name + ")");

        GameObject listObject = Child(root, "List");
        for (int i = 0; i < 3; i++)
        {
            GameObject itemObject = Child(listObject, "Item" + i);
            itemObject.AddComponent<NameItem>();
            itemObject.AddComponent<UIListViewSelectable>().exclude = false;
            itemObject.AddComponent<UIListViewDraggable>().exclude = false;
        }
        UIListViewContainer container = listObject.AddComponent<UIListViewContainer>();
        container.movement = UIScrollView.Movement.Vertical;
        UIListView list = listObject.AddComponent<UIListView>();
        list.onSelect = (item, index) => Console.WriteLine("List selected item " + index + " (" + item.name + ")");
        list.onDoubleClick = (item, index) => Console.WriteLine("List double-clicked item " + index + " (" + item.name + ")");

        // The stub sends Start to the root first, then depth-first to each child in creation
        // order.
        root.BroadcastMessage("Start");

        UICamera.Notify(button, "OnClick", null);
        UICamera.Notify(tabs.GetItem(2).gameObject, "OnClick", null);
        // Child 1 is Title1: the stub Transform appends children in creation order, and UITable
        // adds no child.
        UITabGroupItem title1 = groupObject.transform.GetChild(1).GetComponent<UITabGroupItem>();
        UICamera.Notify(title1.gameObject, "OnClick", null);
        UICamera.Notify(title1.tabControl.GetItem(1).gameObject, "OnClick", null);

        GameObject second = listObject.transform.GetChild(1).gameObject;
        UICamera.Notify(second, "OnClick", null);
        UICamera.Notify(second, "OnDoubleClick", null);

        UICamera.Notify(second, "OnPress", true);
        // UIScrollView.Drag reads UICamera.currentTouch.delta rather than the message argument, so
        // the delta is stored there before OnDrag is sent.
        UICamera.currentTouch.delta = new Vector2(0f, 40f);
        UICamera.Notify(second, "OnDrag", UICamera.currentTouch.delta);
        UICamera.Notify(second, "OnPress", false);
        // CanDrag accepts (0, 40) on a vertical container, since 40 >= 0. Drag, while pressed,
        // adds only y, so a container that received the press and the drag prints (0.0, 40.0,
        // 0.0).
        Console.WriteLine("List container moved to " + container.transform.localPosition);
    }
}
