/*
 * Holds per-component export data. Path is filled by ExportComponentGroup.InitialComponentsPath,
 * relative to the nearest group.
 */
using UnityEngine;

public class ExportComponent : MonoBehaviour
{
    [HideInInspector]
    [Tooltip("生成代码属性的名称")]
    public string Name;

    [HideInInspector]
    [Tooltip("生成代码属性的类型")]
    public string ComponentType;

    [HideInInspector]
    [Tooltip("生成代码属性的描述")]
    [Multiline]
    public string Describe;

    [HideInInspector]
    public string Path;
}
