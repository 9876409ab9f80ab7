/*
 * Helpers for exporting UI script data: finding the top of a hierarchy, fetching or adding
 * components, building slash-separated paths up to the nearest ExportComponentGroup or the root,
 * searching directories for a file, and collecting ExportComponents under a group. FindComponents
 * fills the lists that ExportComponentGroup.InitialComponentsPath then walks with GetPath and
 * GetGroupPath.
 */
using System.IO;
using System.Text;
using UnityEngine;

public static class ExportUIScriptHelper
{
    /// <summary>
    /// Returns the topmost ancestor, tran itself when it has no parent, or null for null.
    /// </summary>
    public static Transform FindRoot(Transform tran)
    {
        Transform root = tran;

        while (tran != null)
        {
            tran = tran.parent;

            if (tran != null)
            {
                root = tran;
            }
        }

        return root;
    }

    public static T GetOrAddComponent<T>(this Transform tran) where T:Component
    {
        if (tran == null)
        {
            return default(T);
        }

        T res = tran.GetComponent<T>();

        if (res == null)
        {
            res = tran.gameObject.AddComponent<T>();
        }

        return res;
    }

    /// <summary>
    /// Walks upward, prepending "/name" until it reaches a group or the root, then drops the
    /// leading slash. Example: R &gt; Panel(group) &gt; Box &gt; Button gives "Box/Button".
    /// </summary>
    public static string GetPath(Transform root, Transform tran)
    {
        if (tran.GetComponent<ExportComponentGroup>() != null)
        {
            return "";
        }

        StringBuilder path = new StringBuilder();

        for (; tran != null; tran = tran.parent)
        {
            if (tran.GetComponent<ExportComponentGroup>() != null)
            {
                break;
            }

            if (tran == root)
            {
                break;
            }

            path.Insert(0, "/" + tran.name);
        }

        return path.Remove(0, 1).ToString();
    }

    /// <summary>
    /// The group's own name is taken before the walk, so the walk passes it and stops at the next
    /// group or the root. Example: R &gt; A &gt; G(group) gives "A/G".
    /// </summary>
    public static string GetGroupPath(Transform root, Transform tran)
    {
        if (tran == root)
        {
            return "";
        }

        var path = new System.Text.StringBuilder();
        if (tran.GetComponent<ExportComponentGroup>() != null)
        {
            path.Insert(0, "/" + tran.name);
            tran = tran.parent;
        }

        for (; tran != null; tran = tran.parent)
        {
            if (tran.GetComponent<ExportComponentGroup>() != null)
            {
                break;
            }

            if (tran == root)
            {
                break;
            }

            path.Insert(0, "/" + tran.name);
        }

        return path.Remove(0, 1).ToString();
    }

    /// <summary>
    /// Searches depth-first. On a match fileName becomes the full path, which no longer equals any
    /// bare file name, so later files cannot replace it. fileName is left unchanged when nothing
    /// matches.
    /// </summary>
    public static void FindFile(string rootDirName, ref string fileName)
    {
        if (!Directory.Exists(rootDirName))
            return;

        DirectoryInfo rootDir = new DirectoryInfo(rootDirName);
        FileSystemInfo[] fileArray = rootDir.GetFileSystemInfos();

        foreach (FileSystemInfo fsi in fileArray)
        {
            if (fsi is DirectoryInfo)
            {
                FindFile(fsi.FullName, ref fileName);
            }

            else if (fsi is FileInfo && fsi.Name == fileName)
            {
                fileName = fsi.FullName;
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the group's lists. Child groups are added and searched recursively. Other children
    /// add only their own components; their descendants are not searched.
    /// </summary>
    public static void FindComponents(Transform tran)
    {
        if (tran == null)
        {
            return;
        }

        var group = tran.GetComponent<ExportComponentGroup>();

        if (group == null)
        {
            return;
        }


        group.ExportComponents.Clear();
        group.ExportGroups.Clear();

        var components = tran.GetComponents<ExportComponent>();
        group.ExportComponents.AddRange(components);

        int count = tran.childCount;
        for (int i = 0; i < count; ++i)
        {
            var child = tran.GetChild(i);

            var childGroup = child.GetComponent<ExportComponentGroup>();

            if (childGroup != null)
            {
                group.ExportGroups.Add(childGroup);
                FindComponents(child);
            }
            else
            {
                var cptArr = child.GetComponents<ExportComponent>();
                if (cptArr != null)
                {
                    group.ExportComponents.AddRange(cptArr);
                }
            }
        }
    }
}
