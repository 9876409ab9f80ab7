/*
 * Checks CUIBehaviour through small subclasses: Counter counts its Initialize and DoActiveChange
 * calls, Flaky throws on its first Initialize, and the two CGameUIBase windows serve as roots for
 * GetRoot. Events are raised with UICamera.Notify and NGUI message names, so hooks run as a scene
 * would run them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CUIBehaviourTests
{
    class Window : CGameUIBase { }

    class OtherWindow : CGameUIBase { }

    class Counter : CUIBehaviour
    {
        public int inits, changes;
        public override void Initialize() { inits++; }
        public override void DoActiveChange() { changes++; }
    }

    class Flaky : CUIBehaviour
    {
        public bool failed;
        public int inits;

        public override void Initialize()
        {
            if (!failed)
            {
                failed = true;
                throw new InvalidOperationException("first try");
            }
            inits++;
        }
    }

    [Fact]
    public void InitializesOnceFindsTheRootAndTogglesItself()
    {
        GameObject root = new GameObject("Window");
        Window window = root.AddComponent<Window>();
        GameObject go = Scene.Child(root, "Button");
        // The button starts inactive, yet the next assertion shows CUIBehaviour.AddComponent
        // initializes it, and reactivating it does not initialize it again.
        go.SetActive(false);

        Counter counter = CUIBehaviour.AddComponent<Counter>(go);
        Assert.Equal(1, counter.inits);
        go.SetActive(true);
        Assert.Equal(1, counter.inits);
        Assert.Same(window, counter.GetRoot<Window>());

        // SetSelfActive returns whether the state changed: true on an active object gives false
        // and no DoActiveChange, while false gives true and one DoActiveChange; SetActive(true)
        // then shows it again without another.
        Assert.False(counter.SetSelfActive(true));
        Assert.True(counter.SetSelfActive(false));
        Assert.False(counter.Active);
        Assert.Equal(1, counter.changes);
        counter.SetActive(true);
        Assert.True(counter.Active);
        Assert.Equal(1, counter.changes);
    }

    [Fact]
    public void EventHooksRunOnTheirEventAndCanBeReplacedAndRemoved()
    {
        GameObject go = new GameObject("Button");
        Counter counter = CUIBehaviour.AddComponent<Counter>(go);
        List<UIEventType> fired = new List<UIEventType>();
        // One hook per UIEventType, each recording its own value, so fired shows which message
        // raised which event.
        foreach (UIEventType ev in Enum.GetValues(typeof(UIEventType)))
            counter.AddEvent(ev, () => fired.Add(ev));

        // Each NGUI message, in the order of UIEventType's values.
        object[][] messages =
        {
            new object[] { "OnClick", null }, new object[] { "OnSelect", false },
            new object[] { "OnDoubleClick", null }, new object[] { "OnDrag", Vector2.zero },
            new object[] { "OnDragEnd", null }, new object[] { "OnDragOut", go },
            new object[] { "OnDragOver", go }, new object[] { "OnDragStart", null },
            new object[] { "OnHover", false }, new object[] { "OnHover", true },
            new object[] { "OnPress", true }, new object[] { "OnPress", false },
            new object[] { "OnSelect", true },
        };
        // OnHover, OnPress and OnSelect each appear twice because each argument raises a different
        // event; the assertion below holds only if each message fires just its own hook once.
        foreach (object[] message in messages)
            UICamera.Notify(go, (string)message[0], message[1]);
        Assert.Equal(Enum.GetValues(typeof(UIEventType)), fired.ToArray());

        fired.Clear();
        EventDelegate.Callback other = () => fired.Add(UIEventType.Select);
        // SetEvent replaces the Click hook, so a click now records Select instead of Click.
        counter.SetEvent(UIEventType.Click, other);
        UICamera.Notify(go, "OnClick", null);
        Assert.Equal(new[] { UIEventType.Select }, fired);

        Assert.True(counter.RemoveEvent(UIEventType.Click, other));
        UICamera.Notify(go, "OnClick", null);
        Assert.Single(fired);
    }

    [Fact]
    public void AFailingInitializeIsRetried()
    {
        // The first Initialize throws; initialized being true with one counted call shows it was
        // run again.
        Flaky flaky = CUIBehaviour.AddComponent<Flaky>(new GameObject("Flaky"));

        Assert.True(flaky.initialized);
        Assert.Equal(1, flaky.inits);
    }

    [Fact]
    public void GetRootRetriesAMissAndChecksTheType()
    {
        GameObject root = new GameObject("Window");
        Counter counter = CUIBehaviour.AddComponent<Counter>(Scene.Child(root, "Button"));
        // No CGameUIBase exists yet, so this misses; the later call finds the window added
        // afterwards, so a miss is not kept, and a root of another type gives null.
        Assert.Null(counter.GetRoot<Window>());

        Window window = root.AddComponent<Window>();
        Assert.Same(window, counter.GetRoot<Window>());
        Assert.Null(counter.GetRoot<OtherWindow>());
    }

    [Fact]
    public void RemoveEventWithoutATriggerIsFalseAndAddsNone()
    {
        Counter counter = CUIBehaviour.AddComponent<Counter>(new GameObject("Button"));

        // With no hook ever added, RemoveEvent reports false and creates no UIEventTrigger.
        Assert.False(counter.RemoveEvent(UIEventType.Click, () => { }));
        Assert.Null(counter.GetComponent<UIEventTrigger>());
    }
}
