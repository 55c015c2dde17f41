/*
 * A clickable smelt slot that holds one equipment unique id, where 0 marks an empty slot. Clicking
 * an empty slot opens the SmeltChsWindow chooser. Clicking a filled slot removes its id through
 * EquipSmeltKeyListReduce and resets the slot's icon, frame, labels, gems and seal children to the
 * empty look.
 */
using UnityEngine;
public class SmeltChoose : MonoBehaviour {
    /// <summary>
    /// A value of 0 means the slot is empty; OnClick branches on it and resets it to 0 after
    /// clearing.
    /// </summary>
    public int iEquipmentUId;
    void Start()
    {
    }
	
	void Update () {
	
	}
    private void OnClick()
    {
        if (iEquipmentUId == 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<SmeltChsWindow>();
        }
        else
        {
            // The id is removed from the smelt list before it is set to 0 below; in the reverse
            // order, 0 would be passed instead of the real id.
            Singleton<PackLogic>.Instance.EquipSmeltKeyListReduce(iEquipmentUId);
            UISprite spriteIcon = transform.FindChild("Icon").GetComponent<UISprite>();
            UISprite spriteKuang = transform.FindChild("Kuang").GetComponent<UISprite>();
            UILabel labelStrenthLv = transform.FindChild("StrenthLv").GetComponent<UILabel>();
            UILabel labelEquipLv = transform.FindChild("LvBg/EquipLv").GetComponent<UILabel>();
            GameObject goGems = transform.FindChild("Gems").gameObject;
            Transform tSeal = transform.FindChild("SealFrame");
            Transform tSealFX = transform.FindChild("SealFx");

            spriteIcon.spriteName = "equip_0";
            spriteKuang.gameObject.SetActive(false);
            labelStrenthLv.gameObject.SetActive(false);
            labelEquipLv.gameObject.SetActive(false);
            goGems.SetActive(false);
            iEquipmentUId = 0;
            // SealFrame and SealFx may be absent, so they are null-checked, while the other
            // children are used directly.
            if(tSeal != null)
            {
                tSeal.gameObject.SetActive(false);
            }
            if(tSealFX != null)
            {
                tSealFX.gameObject.SetActive(false);
            }
        }
    }
}
