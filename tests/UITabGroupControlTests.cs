/*
 * Tests UITabGroupControl, where each title owns a sub-tab strip and opening one title closes the
 * others. The Group helper builds two titles, each with a disabled tween on its sub-tab root and a
 * two-tab strip, and sets the defaults before Awake. Clicks go through UICamera.Notify, and the
 * asserts check the title and sub-tab callbacks, open and closed state, and the default selection.
 */
using Assistant;
using UISystem.Controls;
using UnityEngine;
using Xunit;

public class UITabGroupControlTests
{
    /// <summary>
    /// A group of titles, each with a hidden-able sub-tab root holding a tween and a small tab
    /// strip; the control is added inactive so its defaults can be set before Awake.
    /// </summary>
    static UITabGroupControl Group(int defaultIndex, int defaultSubIndex)
    {
        GameObject go = Scene.Child(new GameObject("Window"), "Group");
        for (int i = 0; i < 2; i++)
        {
            GameObject title = Scene.Child(go, "Title" + i);
            GameObject subTabRoot = Scene.Child(title, "SubTabs");
            // The tween starts disabled, so a later assert that finds it enabled shows that
            // opening the title started it.
            subTabRoot.AddComponent<TweenScale>().enabled = false;
            UITabControl subTabs = Scene.TabStrip(subTabRoot, "Strip", 2);
            UITabGroupItem item = title.AddComponent<UITabGroupItem>();
            item.tabControl = subTabs;
            // subTabRoot is set by name through RuntimeHelper.FieldValue. It is the title's first
            // child, which the close test checks via activeSelf.
            RuntimeHelper.FieldValue(item, "subTabRoot", subTabRoot);
        }
        // The UITable lets the tests check that opening a title requests a reposition.
        go.AddComponent<UITable>();
        go.SetActive(false);
        UITabGroupControl group = go.AddComponent<UITabGroupControl>();
        group.defaultIndex = defaultIndex;
        group.defaultSubIndex = defaultSubIndex;
        go.SetActive(true);
        return group;
    }

    static UITabGroupItem Title(UITabGroupControl group, int index)
    {
        // Relies on title i being child i of the group.
        return group.transform.GetChild(index).GetComponent<UITabGroupItem>();
    }

    [Fact]
    public void ATitleClickOpensItAndASubTabClickReportsBothIndices()
    {
        UITabGroupControl group = Group(-1, -1);
        UITabGroupItem title = Title(group, 1);
        string reported = null;
        group.onSelectTitle = (index, item) => reported = "title " + index + " " + item.name;
        group.onSelect = (index, item, subIndex, tab) => reported = "sub " + index + " " + subIndex + " " + tab.name;

        UICamera.Notify(title.gameObject, "OnClick", null);
        Assert.Equal("title 1 Title1", reported);
        Assert.True(title.isOpen);
        Assert.False(Title(group, 0).isOpen);
        Assert.True(title.tweeners[0].enabled);
        Assert.True(group.GetComponent<UITable>().repositionNow);

        UICamera.Notify(title.tabControl.GetItem(1).gameObject, "OnClick", null);
        // "sub 1 1 Tab1" means title index 1, sub-tab index 1 and the sub-tab's name.
        Assert.Equal("sub 1 1 Tab1", reported);
    }

    [Fact]
    public void ClickingTheOpenTitleClosesItAndOpeningOneClosesTheOthers()
    {
        // Defaults of 1 and 1 open title 1 at startup, with its strip on tab 1.
        UITabGroupControl group = Group(1, 1);
        Assert.True(Title(group, 1).isOpen);
        Assert.Equal(1, Title(group, 1).tabControl.selectIndex);
        Assert.False(Title(group, 0).isOpen);

        UICamera.Notify(Title(group, 0).gameObject, "OnClick", null);
        Assert.True(Title(group, 0).isOpen);
        Assert.False(Title(group, 1).isOpen);

        // A second click on the open title closes it and deactivates its sub-tab root.
        UICamera.Notify(Title(group, 0).gameObject, "OnClick", null);
        Assert.False(Title(group, 0).isOpen);
        Assert.False(Title(group, 0).transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void DefaultIndexMinusOneLeavesAllClosed()
    {
        // A default of -1 opens no title and leaves selectItem null.
        UITabGroupControl group = Group(-1, -1);

        Assert.False(Title(group, 0).isOpen);
        Assert.False(Title(group, 1).isOpen);
        Assert.Null(group.selectItem);
    }
}
