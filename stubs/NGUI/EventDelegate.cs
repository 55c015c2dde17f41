// Stand-in for NGUI's EventDelegate: a callback kept in a list and run when the list is executed; or, as a prefab
// stores it, a script and the name of its method to call, kept when the object is copied.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;
    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>The method methodName of target, as a prefab names it (a layout binds it as "path:Method").</summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
        else if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null)
                ((Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, method))();
        }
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
