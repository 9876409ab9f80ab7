/*
 * Base for UI components that run a one-time Initialize, from Unity's Awake or from the static
 * AddComponent helper, with the initialized flag keeping it to one run. It also caches the
 * CGameUIBase found on the hierarchy root, toggles active state, and attaches callbacks to a
 * UIEventTrigger through delegate lists NGUILink returns.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CUIBehaviour : MonoBehaviour
{
    CGameUIBase root = null;

    public abstract void Initialize();
    public T GetRoot<T>() where T : CGameUIBase
    {
        // The lookup repeats on each call until a CGameUIBase is found on the root; once that is
        // cached, a failed cast to T still returns null.
        if (root == null)
        {
            root = transform.root.gameObject.GetComponent(typeof(CGameUIBase)) as CGameUIBase;
        }
        return root as T;
    }
    protected void Awake()
    {
        DoInitIfDont();
    }
    internal void DoInitIfDont()
    {
        if (initialized)
            return;

        Initialize();

        initialized = true;

    }

    /// <summary>
    /// Compares against activeInHierarchy, so under an inactive parent a request for true calls
    /// SetActive again on every call.
    /// </summary>
    public void SetActive(bool active)
    {
        if (gameObject.activeInHierarchy != active)
            gameObject.SetActive(active);
    }
    public bool SetSelfActive(bool active)
    {
        // Only a change of the object's own flag fires DoActiveChange and returns true.
        if (gameObject.activeSelf != active)
        {
            gameObject.SetActive(active);
            DoActiveChange();
            return true;
        }
        return false;
    }
    public virtual void DoActiveChange()
    {

    }
    public bool Active
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }
    public static T AddComponent<T>(GameObject go) where T : CUIBehaviour
    {
        // If go is inactive, Awake is deferred, so initialization is forced here; if Awake already
        // ran, the flag makes this call do nothing.
        T t = go.AddComponent(typeof(T)) as T;
        if (t != null)
            t.DoInitIfDont();

        return t;
    }
    public EventDelegate AddEvent(UIEventType ev, EventDelegate.Callback callback, float shotInterval = 0)
    {
        UIEventTrigger t = gameObject.GetComponent(typeof(UIEventTrigger)) as UIEventTrigger;
        if (t == null)
            t = gameObject.AddComponent(typeof(UIEventTrigger)) as UIEventTrigger;

        List<EventDelegate> list = NGUILink.GetDelegateList(t, ev);
        if (list != null)
            return EventDelegate.Add(list, callback);

        return null;
    }

    public EventDelegate SetEvent(UIEventType ev, EventDelegate.Callback callback, float shotInterval = 0)
    {
        UIEventTrigger t = gameObject.GetComponent(typeof(UIEventTrigger)) as UIEventTrigger;
        if (t == null)
            t = gameObject.AddComponent(typeof(UIEventTrigger)) as UIEventTrigger;

        List<EventDelegate> list = NGUILink.GetDelegateList(t, ev);
        if (list != null)
            return EventDelegate.Set(list, callback);

        return null;
    }

    public bool RemoveEvent(UIEventType ev, EventDelegate.Callback callback)
    {
        // Unlike AddEvent and SetEvent, removal never creates a trigger.
        UIEventTrigger t = gameObject.GetComponent(typeof(UIEventTrigger)) as UIEventTrigger;
        if (t == null)
            return false;

        List<EventDelegate> list = NGUILink.GetDelegateList(t, ev);
        if (list != null)
            return EventDelegate.Remove(list, callback);

        return false;
    }

    public bool initialized = false;

}
