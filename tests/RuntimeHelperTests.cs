/*
 * Checks RuntimeHelper's reflection helpers on sample classes: finding types and assemblies by
 * name, construction, cloning, and calling methods, fields and properties found by name, private
 * and static ones included.
 */
using System;
using System.Collections.Generic;
using Assistant;
using UnityEngine;
using Xunit;

public class RuntimeSample
{
    public List<int> list = new List<int>();
    [NonSerialized]
    public int cache = 5;
    public int count;

    int Twice(int value) { return value * 2; }

    static string Label { get { return "sample"; } }
}

public class RuntimeSampleBase
{
    /// <summary>
    /// Shared by both subclasses, so the test sees which Register methods InvokeSubClassMethod
    /// called.
    /// </summary>
    public static List<string> calls = new List<string>();
}

public class RuntimeSampleByName : RuntimeSampleBase
{
    static void Register(string name) { calls.Add(name); }
}

public class RuntimeSampleById : RuntimeSampleBase
{
    static void Register(int id) { calls.Add("id"); }
}

public class RuntimeHelperTests
{
    [Fact]
    public void FindsCreatesClonesAndCallsByName()
    {
        Type type = typeof(RuntimeSample);
        Assert.Same(type, RuntimeHelper.GetType("RuntimeSample"));
        Assert.IsType<RuntimeSample>(RuntimeHelper.Instance("RuntimeSample"));
        Assert.IsType<FrameTool>(RuntimeHelper.CreateInstance(typeof(FrameTool)));
        Assert.NotNull(RuntimeHelper.CreateInstance<FrameTool>());

        RuntimeSample sample = new RuntimeSample();
        sample.count = 2;
        // The clone copies count but shares the same list instance.
        RuntimeSample clone = (RuntimeSample)RuntimeHelper.CloneInstance(sample);
        Assert.NotSame(sample, clone);
        Assert.Same(sample.list, clone.list);
        Assert.Equal(2, clone.count);

        // Twice is private and is found by its name and argument count.
        Assert.Single(RuntimeHelper.GetMethodInfos(type, "Twice", 1));
        Assert.Equal(8, RuntimeHelper.Invoke(sample, type, "Twice", 4));
        Assert.True(RuntimeHelper.FieldValue(sample, "count", 3));
        Assert.Equal(3, RuntimeHelper.FieldValue(sample, "count"));
        Assert.False(RuntimeHelper.FieldValue(sample, "missing", 3));
        Assert.Equal("sample", RuntimeHelper.PropertyValue(null, type, "Label"));

        // The subclass whose signature does not match the arguments is skipped.
        RuntimeSampleBase.calls.Clear();
        // Only RuntimeSampleByName's Register takes a string, and only it can take null, so each
        // call runs one method.
        Assert.Single(RuntimeHelper.InvokeSubClassMethod(typeof(RuntimeSampleBase), "Register", "tab"));
        Assert.Equal(new[] { "tab" }, RuntimeSampleBase.calls);
        Assert.Single(RuntimeHelper.InvokeSubClassMethod(typeof(RuntimeSampleBase), "Register", (object)null));
        Assert.Equal(new[] { "tab", null }, RuntimeSampleBase.calls);
    }

    [Fact]
    public void NamespacedNamesAreFoundInTheAssemblyThatDefinesThem()
    {
        Assert.Null(RuntimeHelper.GetAssembly("UIScripts.Anything"));
        Assert.Same(typeof(UITabItem).Assembly, RuntimeHelper.GetAssembly("UISystem.Controls.UITabGroupItem"));
        Assert.Equal("Basic.Link", RuntimeHelper.GetType("Basic.Link").FullName);
        // A lowercase name still yields an instance, so this lookup ignores case.
        Assert.NotNull(RuntimeHelper.Instance("basic.link"));
    }

    [Fact]
    public void CloneInstanceSkipsNonSerializedFieldsAndUnityObjectsAreNotConstructed()
    {
        RuntimeSample sample = new RuntimeSample();
        sample.cache = 9;

        Assert.Equal(5, ((RuntimeSample)RuntimeHelper.CloneInstance(sample)).cache);
        // Texture2D is a Unity object, for which CreateInstance returns null.
        Assert.Null(RuntimeHelper.CreateInstance<Texture2D>());
    }
}
