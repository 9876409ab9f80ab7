/*
 * Builds window hierarchies with ExportComponentGroup and ExportComponent objects and checks how
 * ExportUIScriptHelper assigns components to groups, forms names and paths, and finds files on
 * disk.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ExportUIScriptHelperTests
{
    /// <summary>
    /// Adds an ExportComponent with the given name; the scan later rewrites it, as "OK Button"
    /// becomes "OKButton".
    /// </summary>
    static ExportComponent Export(GameObject go, string name)
    {
        ExportComponent e = go.AddComponent<ExportComponent>();
        e.Name = name;
        return e;
    }

    [Fact]
    public void GroupsListTheirComponentsWithPathsRelativeToTheNearestGroup()
    {
        GameObject window = new GameObject("Window");
        ExportComponentGroup root = window.AddComponent<ExportComponentGroup>();
        ExportComponent ok = Export(Scene.Child(window, "OK Button"), "OK Button");
        GameObject sub = Scene.Child(window, "Sub");
        // GetOrAddComponent returns the group already present rather than adding a second one.
        ExportComponentGroup subGroup = sub.transform.GetOrAddComponent<ExportComponentGroup>();
        Assert.Same(subGroup, sub.transform.GetOrAddComponent<ExportComponentGroup>());
        ExportComponent icon = Export(Scene.Child(sub, "Icon"), "Icon");

        // FindComponents fills each group's lists and InitialComponentsPath sets paths; a
        // component lands only in its nearest group, so ok belongs to the window and icon to Sub,
        // with a path relative to Sub.
        ExportUIScriptHelper.FindComponents(window.transform);
        root.InitialComponentsPath(window.transform);

        Assert.Equal(new[] { ok }, root.ExportComponents);
        Assert.Equal(new[] { subGroup }, root.ExportGroups);
        Assert.Equal(new[] { icon }, subGroup.ExportComponents);
        Assert.Equal("OKButton", ok.Name);
        Assert.Equal("OK Button", ok.Path);
        Assert.Equal("Icon", icon.Path);
        Assert.Equal("", root.CurrentGroupPath);
        Assert.Equal("Sub", subGroup.CurrentGroupPath);
        Assert.Same(window.transform, ExportUIScriptHelper.FindRoot(icon.transform));
    }

    [Fact]
    public void NestedGroupsStopPathsAndDeeperChildrenAreNotScanned()
    {
        GameObject window = new GameObject("Window");
        window.AddComponent<ExportComponentGroup>();
        GameObject sub = Scene.Child(Scene.Child(window, "Panel"), "Sub");
        ExportComponentGroup subGroup = sub.AddComponent<ExportComponentGroup>();
        ExportComponent deep = Export(Scene.Child(Scene.Child(sub, "Frame"), "Deep"), "Deep");

        // Deep sits two levels under Sub, and the scan from Sub lists nothing, so children below
        // the first level are not scanned.
        ExportUIScriptHelper.FindComponents(sub.transform);

        Assert.Empty(subGroup.ExportComponents);
        // Paths stop at the nearest group: Deep's path is relative to Sub, Sub itself, being a
        // group, has an empty path, and GetGroupPath gives Sub's place under the window.
        Assert.Equal("Frame/Deep", ExportUIScriptHelper.GetPath(window.transform, deep.transform));
        Assert.Equal("", ExportUIScriptHelper.GetPath(window.transform, sub.transform));
        Assert.Equal("Panel/Sub", ExportUIScriptHelper.GetGroupPath(window.transform, sub.transform));
    }

    [Fact]
    public void FindFileFindsAFileByNameInAFolderTree()
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        try
        {
            Directory.CreateDirectory(Path.Combine(root, "a", "b"));
            string file = Path.Combine(root, "a", "b", "Window.cs");
            File.WriteAllText(file, "");

            string name = "Window.cs";
            // FindFile searches the whole folder tree and replaces name with the full path when
            // found; a name not found comes back unchanged.
            ExportUIScriptHelper.FindFile(root, ref name);
            Assert.Equal(file, name);

            string missing = "Missing.cs";
            ExportUIScriptHelper.FindFile(root, ref missing);
            Assert.Equal("Missing.cs", missing);
        }
        finally
        {
            // Deleted recursively in finally so a failed assertion still removes the temporary
            // tree.
            Directory.Delete(root, true);
        }
    }
}
