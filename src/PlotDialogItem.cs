using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// One speech bubble of a map's story dialog: the speaker's head and name (the player on the left,
/// the map's monster on the right) and the line, typed out by LabelEffect. Older bubbles move up by
/// spacing for each newer one below them.
/// </summary>
public class PlotDialogItem : MonoBehaviour
{
    public UISprite headSprite;
    public UILabel nameLabel;
    public UILabel textLabel;
    public TypewriterEffect LabelEffect;
    public float spacing = 120f;

    private Vector3 basePos;

    /// <summary>True once the whole line is shown.</summary>
    public bool Finished { get { return !LabelEffect.isActive; } }

    void Awake()
    {
        basePos = transform.localPosition;
    }

    public void SetDialog(R2CfgDialog data, int monsterID)
    {
        if (data.IsLeft == 1)
        {
            PlayerData player = Singleton<GameData>.Instance.playerData;
            headSprite.spriteName = PlayerData.GetPlayerIconByCareer(player.iCareer, player.iSex);
            nameLabel.text = player.strRoleName;
        }
        else
        {
            R2CfgMonster monster = DictionaryExtend.Get(R2CfgMonster.dataMap, monsterID);
            R2CfgModel model = monster == null ? null : DictionaryExtend.Get(R2CfgModel.dataMap, monster.modelID);
            headSprite.spriteName = model == null ? string.Empty : model.avatar;
            nameLabel.text = monster == null ? string.Empty : LanguageRead.TextById(monster.lanNameID);
        }
        textLabel.text = LanguageRead.TextById(data.lanTextID);
        LabelEffect.ResetToBeginning();
    }

    /// <summary>Index 0 is the newest bubble, in its own place; each older one sits spacing higher.</summary>
    public void SetIndex(int index)
    {
        transform.localPosition = basePos + new Vector3(0f, spacing * index, 0f);
    }

    /// <summary>Shows the rest of the line at once.</summary>
    public void StopDialog()
    {
        LabelEffect.Finish();
    }
}
