// Replaces NGUI for running the UI scripts outside Unity: the current touch and Notify, through
// which the host delivers input, and the NGUITools helpers the scripts call.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 delta;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();

    /// <summary>
    /// Sends the event message to an active object.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (NGUITools.GetActive(go))
            go.SendMessage(funcName, obj);
    }
}

public static class NGUITools
{
    /// <summary>
    /// The first T on the object or its ancestors, else null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;

        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans == null ? null : FindInParents<T>(trans.gameObject);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }
}
