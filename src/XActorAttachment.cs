/*
 * Keeps a transform glued to an actor at a fixed offset. Reset recomputes that offset from a named
 * bone, copies the actor's scale and shows or hides the object depending on whether an actor is
 * set. Each Update then places the object at the actor's position plus the offset and calls the
 * DoUpdate hook that subclasses override.
 */
using UnityEngine;
public class XActorAttachmentName
{
    public const string Overhead = "overheadhit";
    public const string Head = "headhit";
    public const string Chest = "chesthit";
    public const string Front = "fronthit";
    public const string Root = "root";
}
public class XActorAttachment : MonoBehaviour
{
    protected XActor m_actor;
    protected bool m_changed;
    public string Attachment;
    public bool UseScale;
    protected Transform m_myTransform;
    /// <summary>
    /// Until Reset reads a bone, the object sits 1000 units to the actor's right.
    /// </summary>
    protected Vector3 m_attachmentPosition = Vector3.right * 1000f;
    public XActor Actor
    {
        get
        {
            return (this.m_actor);
        }
        set
        {
            this.m_actor = value;
        }
    }
    private void Awake()
    {
        this.m_myTransform = base.transform;
    }
    public void Reset()
    {
        if (this.Actor != null)
        {
            this.m_changed = false;
            // With no attachment name the previous offset is kept.
            if (!string.IsNullOrEmpty(this.Attachment))
                this.m_attachmentPosition = this.Actor.GetBonePositionWithFlipX(this.Attachment);
            // With UseScale, an actor scale of (1,1,1) and an AnimationScale of 2 give a scale of
            // (2,2,2).
            if (this.UseScale)
                this.m_myTransform.localScale = this.Actor.ActorTransform.localScale * this.Actor.AnimationScale;
            else
                this.m_myTransform.localScale = this.Actor.ActorTransform.localScale;
            base.gameObject.SetActive(true);
        }
        else
            base.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // Repositions immediately on activation, so the object never shows a frame at a stale
        // position.
        this.Update();
    }
    protected virtual void DoUpdate()
    {

    }
    public void Update()
    {
        if (this.Actor != null)
        {
            this.m_myTransform.localPosition = this.Actor.ActorTransform.localPosition + this.m_attachmentPosition;
            this.DoUpdate();
        }
    }
}
