using UnityEngine;
using Xunit;

public class CUIBehaviourTests
{
    class Window : CGameUIBase { }

    class Counter : CUIBehaviour
    {
        public int inits, changes;
        public override void Initialize() { inits++; }
        public override void DoActiveChange() { changes++; }
    }

    [Fact]
    public void InitializesOnceFindsTheRootAndTogglesItself()
    {
        GameObject root = new GameObject("Window");
        Window window = root.AddComponent<Window>();
        GameObject go = Scene.Child(root, "Button");
        go.SetActive(false);

        Counter counter = CUIBehaviour.AddComponent<Counter>(go);
        Assert.Equal(1, counter.inits);
        go.SetActive(true);
        Assert.Equal(1, counter.inits);
        Assert.Same(window, counter.GetRoot<Window>());

        Assert.False(counter.SetSelfActive(true));
        Assert.True(counter.SetSelfActive(false));
        Assert.False(counter.Active);
        Assert.Equal(1, counter.changes);
        counter.SetActive(true);
        Assert.True(counter.Active);
        Assert.Equal(1, counter.changes);
    }
}
