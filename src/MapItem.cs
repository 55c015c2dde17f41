/*
 * Show caches the map, its elite flag and whether it is locked, and the click handler reads only
 * that cache, so Show must run before a tap does anything useful. Neighbour finds paging targets
 * among the parent's active children.
 */
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// One map of a chapter in MapPanel's paged list: a tap moves the idle battle there (an elite map
/// is challenged instead). CenterOnDrag pages between neighbouring items.
/// </summary>
public class MapItem : MonoBehaviour
{
    public UILabel NameLable;
    public GameObject lockedGo;

    private R2CfgMap mMap;
    private bool mElite;
    private bool mLocked;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void Show(R2CfgMap map, bool elite)
    {
        mMap = map;
        mElite = elite;
        MapData data = Singleton<GameData>.Instance.mapdata;
        // Elite maps never lock. A normal map locks when its id is past the latest cleared map's
        // nextId, or past CurMapID when no latest map is known; with nextId 1005, map 1005 is open
        // and 1006 is locked.
        mLocked = !elite && map.mapId > (data.LatestMap == null ? data.CurMapID : data.LatestMap.nextId);
        NameLable.text = LanguageRead.TextById(map.lanNameID);
        lockedGo.SetActive(mLocked);
    }

    private void OnItemClick(GameObject go)
    {
        if (mLocked)
            TipsManager.Instance.ShowTips(LanguageRead.TextById("notice1001"), R2Color.RED);
        else if (mElite)
            BattleLogic.ReqChallengeElite((short)mMap.mapId);
        else
            BattleLogic.Instance.ReqChangeMap((short)mMap.mapId);
    }

    public Transform GetNexItem()
    {
        return Neighbour(1);
    }

    public Transform GetPerItem()
    {
        return Neighbour(-1);
    }

    private Transform Neighbour(int step)
    {
        Transform parent = transform.parent;
        // Starts one step past this item and keeps stepping while inside the child range, skipping
        // inactive children (MapPanel hides surplus items), so the result is the nearest active
        // sibling in that direction or null at either end.
        for (int i = transform.GetSiblingIndex() + step; i >= 0 && i < parent.childCount; i += step)
        {
            if (parent.GetChild(i).gameObject.activeSelf)
                return parent.GetChild(i);
        }
        return null;
    }
}
