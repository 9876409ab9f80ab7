/*
 * Tests UITabControl by sending simulated "OnClick" messages through UICamera.Notify and checking
 * selection, callbacks, guards, tweens, item collection and cleanup on destroy. Each test builds
 * its own strip under a window object. Where fields must be set before Awake, the control is added
 * while the strip is inactive and the strip is then reactivated.
 */
using AnimationOrTween;
using UnityEngine;
using Xunit;

public class UITabControlTests
{
    /// <summary>
    /// Sends the click through UICamera.Notify with a null parameter, so the tab's own click
    /// handling runs rather than the test calling a handler directly.
    /// </summary>
    static void Click(Component target)
    {
        UICamera.Notify(target.gameObject, "OnClick", null);
    }

    [Fact]
    public void ClicksSwitchTabsAndTweensUnlessAGuardRefuses()
    {
        GameObject window = new GameObject("Window");
        GameObject strip = Scene.Child(window, "Tabs");
        strip.AddComponent<UIGrid>();
        UITabItem first = Scene.Tab(strip, "Tab0");
        UITabItem second = Scene.Tab(strip, "Tab1");
        Scene.Child(strip, "Label");
        // The "Label" child has no collider and is not counted, but the collider-bearing "Hit"
        // under Tab2 becomes the third item, which the asserts below confirm.
        Scene.Child(Scene.Child(strip, "Tab2"), "Hit").AddComponent<Collider>();

        // The scene's values are in place before Awake.
        strip.SetActive(false);
        UITabControl control = strip.AddComponent<UITabControl>();
        control.useTween = true;
        UITweener[] tweens = new UITweener[3];
        // The tweens array is kept in the same order as the play tweens, so the direction asserts
        // read panel by panel in tab order.
        for (int i = 0; i < 3; i++)
        {
            UIPlayTween play = strip.AddComponent<UIPlayTween>();
            play.tweenTarget = Scene.Child(window, "Panel" + i);
            tweens[i] = play.tweenTarget.AddComponent<TweenScale>();
        }
        strip.SetActive(true);

        Assert.Equal(3, control.items.Count);
        Assert.Equal("Hit", control.GetItem(2).name);
        Assert.Equal(0, control.selectIndex);
        Assert.True(first.value);
        Assert.False(second.value);

        string reported = null;
        control.onSelect = (item, index) => reported = item.name + index;
        // The guard refuses only index 2, so clicking item 2 leaves selectIndex at 0 and onSelect
        // is never called.
        control.onSwitchGuard = (item, index) => index != 2;
        Click(control.GetItem(2));
        Assert.Equal(0, control.selectIndex);
        Assert.Null(reported);

        Click(second);
        // "Tab11" is the name "Tab1" joined with index 1.
        Assert.Equal("Tab11", reported);
        Assert.Same(second, UITabControl.current);
        Assert.False(first.value);
        Assert.True(second.value);
        // Selecting tab 1 plays panel 1 forward and the other panels in reverse, and the forward
        // tween's factor is still 0 right after the click.
        Assert.Equal(new[] { Direction.Reverse, Direction.Forward, Direction.Reverse },
            new[] { tweens[0].direction, tweens[1].direction, tweens[2].direction });
        Assert.Equal(0f, tweens[1].factor);

        UITabItem added = Scene.Tab(strip, "Tab3");
        // The index is set before Additem so that GetItem(3) returns the new tab.
        added.index = 3;
        control.Additem(added);
        Click(added);
        Assert.Equal(3, control.selectIndex);
        Assert.Same(added, control.GetItem(3));
    }

    [Fact]
    public void TheSelectedTabOrEitherRefusingGuardKeepsTheSelection()
    {
        UITabControl control = Scene.TabStrip(new GameObject("Window"), "Tabs", 2);
        int selected = 0;
        control.onSelect = (item, index) => selected++;

        // Clicking the tab that is already selected does not fire onSelect.
        Click(control.GetItem(0));
        Assert.Equal(0, selected);

        // A guard added through the multicast onSwitchGuardEx blocks the switch on its own, even
        // though onSwitchGuard is unset.
        control.onSwitchGuardEx += (item, index) => false;
        Click(control.GetItem(1));
        Assert.Equal(0, control.selectIndex);
        Assert.Equal(0, selected);
    }

    [Fact]
    public void WithoutAutoAddInactiveChildrenAreSkippedAndItemsSortedByIndex()
    {
        GameObject strip = Scene.Child(new GameObject("Window"), "Tabs");
        strip.AddComponent<UIGrid>();
        UITabItem late = Scene.Tab(strip, "Late");
        late.index = 2;
        UITabItem early = Scene.Tab(strip, "Early");
        early.index = 0;
        Scene.Tab(strip, "Hidden").gameObject.SetActive(false);

        strip.SetActive(false);
        UITabControl control = strip.AddComponent<UITabControl>();
        control.autoAddTabItem = false;
        strip.SetActive(true);

        // The inactive "Hidden" tab is skipped, and the items are ordered by index (early 0, late
        // 2) rather than by child order.
        Assert.Equal(new[] { early, late }, control.items);
        Assert.True(early.value);
        // GetItem(2) is null even though late.index is 2, so lookup goes by position in items, and
        // an out-of-range position gives null.
        Assert.Null(control.GetItem(2));
    }

    [Fact]
    public void DestroyingTheControlOrATabUnhooksTheClicks()
    {
        UITabControl control = Scene.TabStrip(new GameObject("Window"), "Tabs", 2);
        int selected = 0;
        control.onSelect = (item, index) => selected++;
        UITabItem tab = control.GetItem(1);

        Object.DestroyImmediate(control);
        // Destroying the control clears the tab's OnClickEvent, so a later click never reaches
        // onSelect.
        Assert.Null(tab.OnClickEvent);
        Click(tab);
        Assert.Equal(0, selected);

        tab.OnClickEvent = index => selected++;
        Object.DestroyImmediate(tab);
        // A tab clears its own handler when destroyed. The managed object can still be read after
        // DestroyImmediate.
        Assert.Null(tab.OnClickEvent);
    }
}
