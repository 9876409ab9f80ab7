/*
 * Forms a tree of export groups. ExportUIScriptHelper.FindComponents fills both lists, then
 * InitialComponentsPath walks the tree from a root. The walk stores each group's path and each
 * component's path relative to its nearest group.
 */
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class ExportComponentGroup : MonoBehaviour
{
    [HideInInspector]
    public string GroupClassName;

    [HideInInspector]
    public string GroupName;

    public string CurrentGroupPath { get; set; }

    [HideInInspector]
    public List<ExportComponent> ExportComponents = new List<ExportComponent>();

    [HideInInspector]
    public List<ExportComponentGroup> ExportGroups = new List<ExportComponentGroup>();

    public ExportComponentGroup ParentGroup;

    public void InitialComponentsPath(Transform root)
    {
        CurrentGroupPath = ExportUIScriptHelper.GetGroupPath(root, this.transform);

        foreach (ExportComponent e in ExportComponents)
        {
            if (e != null)
            {
                // Null entries in either list are skipped. The Name field itself loses its spaces,
                // so the change stays on the component.
                e.Name = e.Name.Replace(" ", "");
                e.Path = ExportUIScriptHelper.GetPath(root, e.transform);
            }
        }

        foreach (ExportComponentGroup g in ExportGroups)
        {
            if (g != null)
            {
                g.InitialComponentsPath(root);
            }
        }
    }
}
