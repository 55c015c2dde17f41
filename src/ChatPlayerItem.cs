/*
 * Shows one chat player row with avatar, level and name, and opens that player's FriendEquipWindow
 * when clicked.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class ChatPlayerItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel lv;
    public UILabel name;
    public int playerId;
    public PlayerHeadItem headItem;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = Onclick;
    }

    private void Onclick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>(c =>
        {
            // playerId is set by Show, so the window opens for the last player shown in this row.
            c.SetPlayerUID(playerId, 0);
        });

    }

    public void Show(chatPlayer player)
    {
        playerId = player.playerID;
        gameObject.SetActive(true);
        var hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(player.caceer);
        // The avatar comes from the hero config for the career, whose modelID array is indexed by
        // sex to pick the model.
        icon.spriteName = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[player.sex]).avatar;
        lv.text = LanguageRead.TextById("Basic_302")+player.lv;
        name.text = player.Name;
        headItem.UpdateItem(player.lv, icon.spriteName, (ENUM_CAREER) player.caceer, player.regenerateLv);
    }
}
