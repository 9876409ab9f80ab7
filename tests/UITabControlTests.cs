using UnityEngine;
using Xunit;

public class UITabControlTests
{
    [Fact]
    public void DestroyingTheControlOrATabUnhooksTheClicks()
    {
        UITabControl control = Scene.TabStrip(new GameObject("Window"), "Tabs", 2);
        int selected = 0;
        control.onSelect = (item, index) => selected++;
        UITabItem tab = control.GetItem(1);

        Object.DestroyImmediate(control);
        Assert.Null(tab.OnClickEvent);
        UICamera.Notify(tab.gameObject, "OnClick", null);
        Assert.Equal(0, selected);

        tab.OnClickEvent = index => selected++;
        Object.DestroyImmediate(tab);
        Assert.Null(tab.OnClickEvent);
    }
}
