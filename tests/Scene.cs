using Assistant;
using UnityEngine;
using Xunit;

// The engine's state (Application.isPlaying, UICamera.currentTouch, UITabControl.current) is
// static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene objects the way a scene file lays them out.
/// </summary>
static class Scene
{
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A tab strip as a scene holds it: a UIGrid whose tab children carry a Collider and a
    /// UITabItem with its checked and unchecked objects, then the UITabControl.
    /// </summary>
    public static UITabControl TabStrip(GameObject parent, string name, int count)
    {
        GameObject strip = Child(parent, name);
        strip.AddComponent<UIGrid>();
        for (int i = 0; i < count; i++)
            Tab(strip, "Tab" + i);
        return strip.AddComponent<UITabControl>();
    }

    public static UITabItem Tab(GameObject strip, string name)
    {
        GameObject tab = Child(strip, name);
        tab.AddComponent<Collider>();
        UITabItem item = tab.AddComponent<UITabItem>();
        RuntimeHelper.FieldValue(item, "_checked", Child(tab, "checked"));
        RuntimeHelper.FieldValue(item, "_unCkecked", Child(tab, "unchecked"));
        return item;
    }
}
