// Replaces NGUI for running the UI scripts outside Unity: a small working EventDelegate, written
// from the scripts' calls.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    EventDelegate(Callback callback)
    {
        mCallback = callback;
    }

    /// <summary>
    /// Adds a delegate for the callback unless the list already holds one, and returns it.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del.mCallback == callback)
                return del;
        }

        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.mCallback == callback) > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
            del.mCallback();
    }
}
