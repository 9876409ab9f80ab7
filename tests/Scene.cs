using UnityEngine;
using Xunit;

// The engine's state (Application.isPlaying, UICamera.currentTouch, UITabControl.current) is
// static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene objects the way a scene file lays them out.
/// </summary>
static class Scene
{
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
