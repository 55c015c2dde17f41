// Stand-in for iTween: ValueTo eases a number from "from" to "to" over "time" seconds of game time,
// sending "onupdate" (with the value) to the target each frame and "oncomplete" to "oncompletetarget" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types exist here, with linear as the default (see the easetype lookup in
    /// ValueTo); iTween offers many and defaults to easeOutExpo.
    /// </summary>
    public enum EaseType { linear, easeInSine }

    private Hashtable args;
    private float from, to, time, elapsed;
    private EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing item is dropped here; iTween logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
    }

    private static float Ease(EaseType type, float t)
    {
        return type == EaseType.easeInSine ? 1f - Mathf.Cos(t * Mathf.PI * 0.5f) : t;
    }

    private void Send(string messageKey, string targetKey, object value)
    {
        string message = args[messageKey] as string;
        if (string.IsNullOrEmpty(message))
            return;
        GameObject receiver = args[targetKey] as GameObject ?? gameObject;
        if (receiver != null)
            receiver.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Send("onupdate", "onupdatetarget", Mathf.Lerp(from, to, Ease(ease, t)));
        if (t < 1f)
            return;
        Destroy(this);
        Send("oncomplete", "oncompletetarget", null);
    }
}
