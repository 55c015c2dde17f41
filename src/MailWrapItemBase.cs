using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row that MailWrapPanel recycles: it shows one node of a mail list and tells the panel through
/// CallBack when its mail is deleted.
/// </summary>
public class MailWrapItemBase : MonoBehaviour
{
    /// <summary>Row height (or width when the list scrolls sideways).</summary>
    public int itemsize = 100;
    public UIWidget.Pivot pivot = UIWidget.Pivot.Top;

    public Action<MailWrapItemBase> CallBack;

    public LinkedListNode<object> Node { get; private set; }

    public Transform mtransform
    {
        get { return transform; }
    }

    public virtual void UpdateItem(LinkedListNode<object> node)
    {
        Node = node;
    }
}
