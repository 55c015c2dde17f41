// Stand-in for NGUI's EventDelegate: a callback kept in a list and run when the list is executed.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool isValid { get { return mCallback != null; } }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (!list.Contains(del))
                continue;
            if (del.oneShot)
                list.Remove(del);
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate del in list)
            if (del.mCallback == callback)
                return del;
        EventDelegate d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (!list.Contains(ev))
            list.Add(ev);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        return list.RemoveAll(d => d.mCallback == callback) > 0;
    }
}
