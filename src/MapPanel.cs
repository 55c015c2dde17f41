/*
 * Rebuilds the chapter list from config, ordered by index, each time the panel is enabled or a
 * ChangeMap event fires, then shows the maps of the current map's chapter. Chapter items are
 * destroyed and created again on every refresh, while map items are pooled in maps, reused, and
 * hidden when a chapter has fewer maps. curChapter remembers the chapter last shown so the elite
 * toggle can redraw it.
 */
using System.Collections.Generic;
using System.Linq;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The map tab of BattleWindow: the chapters (ChapterListItem) and the maps of the chosen one
/// (MapItem); EliteToggle switches between the normal and the elite maps of a chapter.
/// </summary>
public class MapPanel : MonoBehaviour
{
    public UIToggle EliteToggle;
    public UIGrid chapterGrid;
    public ChapterListItem chapterPrefab;
    public UIGrid mapGrid;
    public MapItem mapPrefab;

    private List<ChapterListItem> chapters = new List<ChapterListItem>();
    private List<MapItem> maps = new List<MapItem>();
    private R2CfgMapContainer curChapter;

    void Awake()
    {
        // The prefabs stay in their grids as hidden templates; each clone is activated when it is
        // created.
        chapterPrefab.gameObject.SetActive(false);
        mapPrefab.gameObject.SetActive(false);
        EventDelegate.Add(EliteToggle.onChange, () => { if (curChapter != null) ShowMaps(curChapter); });
    }

    void OnEnable()
    {
        // Paired with the unregistration in OnDisable, so only an enabled panel refreshes on a map
        // change.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, Refresh);
        Refresh();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, Refresh);
    }

    /// <summary>Lists the chapters and the current chapter's maps again, e.g. after a passed map opens the next.</summary>
    private void Refresh(params object[] par)
    {
        foreach (ChapterListItem item in chapters)
            Destroy(item.gameObject);
        chapters.Clear();
        foreach (R2CfgMapContainer chapter in R2ConfigBase<int, R2CfgMapContainer>.dataMap.Values.OrderBy(c => c.index))
        {
            ChapterListItem item = NGUITools.AddChild(chapterGrid.gameObject, chapterPrefab.gameObject).GetComponent<ChapterListItem>();
            item.gameObject.SetActive(true);
            item.show(chapter);
            item.OnClickCallBack = ShowMaps;
            chapters.Add(item);
        }
        chapterGrid.Reposition();
        ShowMaps(Singleton<GameData>.Instance.mapdata.CurMapContainer);
    }

    private void ShowMaps(R2CfgMapContainer chapter)
    {
        curChapter = chapter;
        if (chapter == null)
            return;
        bool elite = EliteToggle.value;
        // A chapter without the chosen list counts as empty, so every pooled map item is hidden.
        List<int> ids = (elite ? chapter.eliteMapList : chapter.mapList) ?? new List<int>();
        for (int i = 0; i < ids.Count; i++)
        {
            if (i >= maps.Count)
                maps.Add(NGUITools.AddChild(mapGrid.gameObject, mapPrefab.gameObject).GetComponent<MapItem>());
            R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(ids[i]);
            // An id missing from the map config leaves its slot hidden, and MapItem.Neighbour then
            // skips that slot when paging.
            maps[i].gameObject.SetActive(map != null);
            if (map != null)
                maps[i].Show(map, elite);
        }
        for (int i = ids.Count; i < maps.Count; i++)
            maps[i].gameObject.SetActive(false);
        mapGrid.Reposition();
    }
}
