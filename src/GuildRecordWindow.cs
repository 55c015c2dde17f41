/*
 * Window that lists the guild log in a wrap panel and shows the guild's best dungeon result. On
 * awake it builds 30 row instances under the panel, subscribes to the record and rank update
 * events, then requests both from the server. The handlers refresh the rows or the label when the
 * replies arrive, and doDestroy removes both subscriptions.
 */
using UnityEngine;

public class GuildRecordWindow : WindowBase {

  public Transform panelRoot;

  public UILabel guildDunBestLabel;

  public UIScrollView recScrollView;
  public CustomWrapPanel wrapPanel;
  public GameObject recItemPrefab;

  public override void OnAwake()
  {
    base.OnAwake();

    for (int i = 0; i < 30; i++)
    {
      GameObject item = GameObject.Instantiate(recItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      item.transform.SetParent(wrapPanel.transform);
      item.transform.localPosition = Vector3.zero;
      item.transform.localScale = Vector3.one;
      item.SetActive(true);
    }

    // The subscriptions come before the requests so that a reply arriving at once still finds its
    // handler.
    Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildRecordUpdate, GuildRecordUpdateHandler);
    Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildStageRankUpdate, UpdateGuildRankUIHandel);
    GuildLogic.SendGetGuildRecReq();
    Singleton<GuildStageLogic>.Instance.SendGuildCopyRank();
  }

  private void GuildRecordUpdateHandler(object[] par)
  {
    // The range runs from 0 to Count-1; an empty record list gives 0 to -1.
    wrapPanel.UpdateIndex(0, (GuildData.Data.guildRecords.Count - 1));
    wrapPanel.WrapContent();
    // After the rows are rewrapped, the scroll view springs to (0, -2, 0) with strength 8.
    SpringPanel.Begin(recScrollView.gameObject, new Vector3(0, -2, 0), 8);
  }


  public override void OnWindowOpened()
  {
    base.OnWindowOpened();
  }

  public void UpdateWindow()
  {
    wrapPanel.WrapContent();
    SpringPanel.Begin(recScrollView.gameObject, new Vector3(0, -2, 0), 8);
  }

  void OnUpdateRecs(GameObject go, int wrapIndex, int realIndex)
  {
    // realIndex is negated to get the record index, so a realIndex of -3 shows record 3.
    int index = realIndex * -1;

    GuildRecordItem item = go.GetComponent<GuildRecordItem>();
    if (item != null)
    {
      item.UpdateItem(index);
    }
  }

  public override void doDestroy()
  {
    base.doDestroy();
    Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildRecordUpdate, GuildRecordUpdateHandler);
    Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildStageRankUpdate, UpdateGuildRankUIHandel);
  }

  private void UpdateGuildRankUIHandel(params object[] par)
  {
    LanveTo.INFO_GUILD_COPY_RANK_INFO info = GuildStageData.GetMyGuildRankInfo();
    if (info == null)
    {
      // Without rank info for the player's guild, the label shows a fixed text instead of the best
      // map and player name.
      guildDunBestLabel.text = LanguageRead.TextById("guildlog1010");
    }
    else
    {
      guildDunBestLabel.text = LanguageRead.TextById("guildlog1009", info.maxMap, info.playName);
    }
  }
}
