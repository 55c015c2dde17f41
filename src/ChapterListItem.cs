/*
 * Renders one chapter entry in a chapter list. show stores the map container and calls UpdateItem.
 * UpdateItem classifies the chapter as current, unlocked or locked against the game's map data,
 * recolours both labels to match, and switches all four sprites by that state. A click on a locked
 * entry shows a red notice; any other click hands the chapter to OnClickCallBack. show must run
 * before the item is clicked or updated, because both read the stored chapter.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
public class ChapterListItem : MonoBehaviour
{
    /// <summary>
    /// These state values double as the indices passed to SpriteSwitch.ChangeSprite, so 1 to 3 must
    /// match the sprite order in each switch.
    /// </summary>
    private const int Normal = 1;
    private const int Curent = 2;
    private const int locked = 3;

    public SpriteSwitch ItemBg;
    public SpriteSwitch NameBg;
    public SpriteSwitch Icon;
    public SpriteSwitch BGc;
    public UILabel NameLable;
    public UILabel IDLable;
    public System.Action<R2CfgMapContainer> OnClickCallBack;
    R2CfgMapContainer mChapter;
    int state;
    public int State
    {
        get
        {
            return state;
        }
    }
    void Awake()
    {
        // Assigning onClick replaces any other click handler on this object's listener.
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        if (state == locked)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("notice1001"), R2Color.RED);
        }
        else
        {
            // OnClickCallBack must be assigned before an unlocked item can be clicked.
            OnClickCallBack(mChapter);
        }
    }


    public void show(R2CfgMapContainer Chapter)
    {
        mChapter = Chapter;
        UpdateItem();
    }

    public void UpdateItem()
    {
        IDLable.text = mChapter.index.ToString();
        NameLable.text = LanguageRead.TextById(mChapter.lanNameID);

        // The current-chapter test by containerId runs first, so the current chapter is never
        // marked Normal or locked.
        if (mChapter.containerId == Singleton<GameData>.Instance.mapdata.CurMapContainer.containerId)
        {
            state = Curent;
            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0xff, 0xe5, 0xb5, 0xff);
            IDLable.color = new Color32(0x6f, 0x45, 0x0f, 0xff);


            NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
            NameLable.color = new Color32(0xff, 0xf7, 0xe0, 0xff);
        }
        else if (mChapter.index <= Singleton<GameData>.Instance.mapdata.latestContainer.index)
        {
            state = Normal;
            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
            IDLable.color = new Color32(0xf6, 0xd3, 0x91, 0xff);


            NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
            NameLable.color = new Color32(0xff, 0xf7, 0xe0, 0xff);
        }
        else
        {
            state = locked;
            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0x6b, 0x5c, 0x4c, 0xff);
            IDLable.color = new Color32(0xcc, 0xc0, 0xb0, 0xff);


            NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x6b, 0x5c, 0x4c, 0xff);
            NameLable.color = new Color32(0xff, 0xf7, 0xe0, 0xff);
        }
        // All four switches receive the same state so the backgrounds and icon stay consistent.
        ItemBg.ChangeSprite(state);
        NameBg.ChangeSprite(state);
        Icon.ChangeSprite(state);
        BGc.ChangeSprite(state);
    }

}
