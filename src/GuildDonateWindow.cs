/*
 * Drives a guild donation window with three fixed donation slots, each a GuildDonateItem bound to
 * one of the three assigned transforms. Slots are built and filled each time the window is enabled
 * and released each time it is disabled, so every open starts from fresh slot objects.
 */
using Guilds;
using UnityEngine;
using Assets.Scripts.R2Core;

public class GuildDonateWindow : WindowBase 
{
    public Transform m_transDonateItem1 = null;
    public Transform m_transDonateItem2 = null;
    public Transform m_transDonateItem3 = null;

    private GuildDonateItem m_cDonateItem1 = null;
    private GuildDonateItem m_cDonateItem2 = null;
    private GuildDonateItem m_cDonateItem3 = null;

    private void Awake()
    {
    }
      
    void OnEnable()
    {
        m_cDonateItem1 = new GuildDonateItem();
        m_cDonateItem2 = new GuildDonateItem();
        m_cDonateItem3 = new GuildDonateItem();

        // OnInit must run before SetData so each slot is attached to its transform before it is
        // filled.
        m_cDonateItem1.OnInit(m_transDonateItem1);
        m_cDonateItem2.OnInit(m_transDonateItem2);
        m_cDonateItem3.OnInit(m_transDonateItem3);

        // Each slot gets a fixed index, 1 to 3, matching the order of the three transforms.
        m_cDonateItem1.SetData(1);
        m_cDonateItem2.SetData(2);
        m_cDonateItem3.SetData(3);
    }

    void OnDisable()
    {
        // OnDisable assumes OnEnable ran first; the references are then cleared so the next enable
        // rebuilds all three slots.
        m_cDonateItem1.OnDelete();
        m_cDonateItem2.OnDelete();
        m_cDonateItem3.OnDelete();

        m_cDonateItem1 = null;
        m_cDonateItem2 = null;
        m_cDonateItem3 = null;
    }

    public override  void doDestroy()
    {
        base.doDestroy();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
  
        }
    }
}
