using LanveTo;
using UnityEngine;

/// <summary>
/// One attachment slot of the system mail detail: the item as a reward slot, with a mark once the
/// mail's attachments were claimed. A null attachment hides the slot.
/// </summary>
public class AttachmentItem : RewardItem
{
    public GameObject Received;

    public void Show(INFO_MAIL_ATTACHMENTS att, bool claimed)
    {
        gameObject.SetActive(att != null);
        if (att == null)
            return;
        UpdateInfo(att.itemId, att.itemCnt);
        if (Received != null)
            Received.SetActive(claimed);
    }
}
