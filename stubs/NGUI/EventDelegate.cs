// Stand-in for NGUI's EventDelegate: a callback kept in a list and run when the list is executed.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
    }

    /// <summary>Runs each delegate in the list; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in list.ToArray())
            del.Execute();
    }

    /// <summary>Adds callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
            if (del.mCallback == callback)
                return del;
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        return list.RemoveAll(d => d.mCallback == callback) > 0;
    }
}
