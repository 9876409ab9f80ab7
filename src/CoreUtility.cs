/// <summary>
/// Engine helpers shared by the core classes.
/// </summary>
internal static class CoreUtility
{
    /// <summary>
    /// Destroys obj at once; a Component takes its whole GameObject with it.
    /// </summary>
    public static void DestroyImmediate(UnityEngine.Object obj)
    {
        UnityEngine.Component component = obj as UnityEngine.Component;
        UnityEngine.Object.DestroyImmediate(component != null ? component.gameObject : obj);
    }
}
