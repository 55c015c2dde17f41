/*
 * Shows a monster's avatar and, if asked, its localized name, using the monster config and then
 * the model config that it points to.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR.Config;

public class MonsterItem : MonoBehaviour {

    UILabel nameLabel
    {
        get
        {
            return U3DUtils.GetObject(transform, "Name/Label").GetComponent<UILabel>();
        }
    }

    UISprite iconSprite
    {
        get
        {
            return U3DUtils.GetObject(transform, "Icon").GetComponent<UISprite>();
        }
    }

    UISprite bgSprite
    {
        get
        {
            return U3DUtils.GetObject(transform, "Bg").GetComponent<UISprite>();
        }
    }

    public void UpdateItem(int monsterId, bool showName = true)
    {
        R2CfgMonster monsterCfg = R2CfgMonster.dataMap.Get(monsterId);
        // If either config is missing, the method returns before touching the UI, so the item
        // keeps whatever it showed before.
        if (monsterCfg == null)
        {
            return;
        }

        R2CfgModel modelCfg = R2CfgModel.dataMap.Get(monsterCfg.modelID);
        if (modelCfg == null)
        {
            return;
        }

        // When showName is false, the label text is left unchanged rather than cleared.
        if (showName && nameLabel != null)
        {
            nameLabel.text = LanguageRead.TextById(monsterCfg.lanNameID);
        }

        if (iconSprite != null)
        {
            iconSprite.spriteName = modelCfg.avatar;
        }
    }
}
