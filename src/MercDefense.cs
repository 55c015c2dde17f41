using System;
using UnityEngine;

/// <summary>
/// The defending squad of the arena or of suit grabbing: the three companions of one squad, its
/// score, and a button that opens the squad window to pick another one.
/// </summary>
public class MercDefense : MonoBehaviour
{
    /// <summary>One cell per squad slot, in slot order.</summary>
    public MercItemBase[] mercItems;
    public UILabel scoreLabel;
    public UIButton changeBtn;

    int m_queId;
    Action<int> m_callback;

    void Awake()
    {
        EventDelegate.Add(changeBtn.onClick, OnChangeClick);
    }

    public void Show(int queId, Action<int> changeQue)
    {
        m_queId = queId;
        m_callback = changeQue;
        MercenaryQueueMember que = Singleton<GameData>.Instance.mercenaryData.FindMercenaryQueueMember(queId);
        for (int i = 0; i < mercItems.Length; i++)
        {
            OwnMercnary merc = que == null ? null : que.SlotList[i].Ownmercnary;
            mercItems[i].gameObject.SetActive(merc != null);
            if (merc != null)
            {
                mercItems[i].Show(merc.MercInfo);
            }
        }
        scoreLabel.text = que == null ? "0" : que.queBtScore.ToString();
    }

    void OnChangeClick()
    {
        Singleton<UIManager>.Instance.openDialogWindow<MercenaryArrayWindow>(c =>
        {
            c.SetDefultAndCallback(m_queId, OnQueChanged);
        });
    }

    /// <summary>The owner saves the squad chosen; the panel then shows it.</summary>
    void OnQueChanged(int queId)
    {
        if (m_callback != null)
        {
            m_callback(queId);
        }
        Show(queId, m_callback);
    }
}
