/*
 * Donation and flag-selection widgets for the guild screens. GuildDonateItem binds one donation
 * row to a config entry, showing its cost, currency icon and VIP requirement; on click it checks
 * the state again before sending the request. GuildFlagToggle ties an NGUI toggle to a flag number
 * and passes selections on to callbacks. GuildFlagToggleGroup makes one wrapper for each child of
 * a root. Each OnInit must run before use, and each OnDelete removes the handlers its OnInit
 * added.
 */
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Guilds
{
  public  class GuildDonateItem
  {
    private Transform m_transRoot;
    private UIButton m_wDonateButton;
    private CustomLabel m_wLabel;
    private Transform m_transIcon;
    private UILabel m_wMoneyCnt;
    private UILabel m_wAvaCond;

    private int m_iDonateId;

    public GuildDonateItem() { }

    /// <summary>
    /// Widgets are found by fixed child names and paths under root, and SetData writes to them, so
    /// this must run first.
    /// </summary>
    public void OnInit(Transform root)
    {
      this.m_transRoot = root;

      this.m_wDonateButton = root.FindChild("DonateBtn").GetComponent<UIButton>();
      this.m_wLabel = root.FindChild("Label").GetComponent<CustomLabel>();
      this.m_wMoneyCnt = root.FindChild("MoneyCnt").GetComponent<UILabel>();
      this.m_wAvaCond = root.FindChild("AvaCond").GetComponent<UILabel>();
      this.m_transIcon = root.FindChild("Item/IconFrame/Icon");
    }

    public void SetData(int donateType)
    {
      R2CfgGuildDonateType donateCfg;
      if (!R2ConfigBase<int, R2CfgGuildDonateType>.dataMap.TryGetValue(donateType, out donateCfg))
      {
        Debug.LogError("Donate Conf Not Exist!");
        return;
      }

      m_iDonateId = donateType;
      // A diamond cost takes priority over gold: with diamond 50 and gold 1000 the row shows 50
      // and the diamond icon. With both at zero it shows 0 and the gold icon.
      int moneyCnt = 0;
      ShopLogic.MoneyType moneyType = ShopLogic.MoneyType.ID_GOLD;
      if (donateCfg.diamond != 0)
      {
        moneyCnt = donateCfg.diamond;
        moneyType = ShopLogic.MoneyType.ID_DIAMOND;
      }
      else if (donateCfg.gold != 0)
      {
        moneyCnt = donateCfg.gold;
        moneyType = ShopLogic.MoneyType.ID_GOLD;
      }

      // Only below the required VIP level is the condition label written, filled with that level.
      if (Singleton<GameData>.Instance.playerData.iVipLv < donateCfg.viplv)
      {
        string reStr = string.Format(LanguageRead.TextById("guild1105"), donateCfg.viplv);
        m_wAvaCond.text = reStr;
      }
      m_wMoneyCnt.text = Utils.NumConvert(moneyCnt);
      m_wLabel.SetLanID(donateCfg.DescId);

      U3DUtils.ChangeSprite(m_transIcon, Singleton<ShopLogic>.Instance.GetSpriteByMoneyType(moneyType));

      EventDelegate.Add(m_wDonateButton.onClick, OnDonate);
    }

    public void OnDelete()
    {
      EventDelegate.Remove(m_wDonateButton.onClick, OnDonate);
    }

    /// <summary>
    /// The checks run again at click time because the player's state may have changed since
    /// SetData. A player who has already donated, or whose VIP level is too low, gets a red tip and
    /// no request is sent.
    /// </summary>
    private void OnDonate()
    {
      if (Singleton<GameData>.Instance.guildData.isDonated)
      {
        TipsManager.Instance.ShowTips(LanguageRead.TextById("guild1108"),
          R2Color.DarkRed);
        return;
      }

      R2CfgGuildDonateType donateCfg;
      if (R2ConfigBase<int, R2CfgGuildDonateType>.dataMap.TryGetValue(this.m_iDonateId, out donateCfg) == false)
      {
        Debug.LogError("Donate Conf Not Exist!");
        return;
      }

      if (Singleton<GameData>.Instance.playerData.iVipLv < donateCfg.viplv)
      {
        string reStr = string.Format(LanguageRead.TextById("guild1105"), donateCfg.viplv);
        TipsManager.Instance.ShowTips(reStr, R2Color.DarkRed);
        return;
      }

      Singleton<GuildLogic>.Instance.SendGuildDonate((short)this.m_iDonateId);
    }
  }

  public class GuildFlagToggle
  {

    private UIToggle m_wToggleWidget;
    /// <summary>
    /// Flag number passed to the callbacks; inside a group it is the child index plus 1.
    /// </summary>
    private int m_eFlag;
    private OnActiveCallback callback;
    private Transform m_wIconNode;

    public UIToggle toggle
    {
      get { return m_wToggleWidget; }
    }

    private void OnToggleChange()
    {
      // onChange fires when the toggle turns on and when it turns off; only turning on reaches the
      // callbacks.
      if (!this.m_wToggleWidget.value) { return; }
      if (callback == null) { return; }

      this.callback(this.m_eFlag);
    }

    public void OnInit(int defaultContent, UIToggle toggle)
    {
      this.m_wToggleWidget = toggle;
      // Both fields are stored before the null check, so a wrapper without a toggle still keeps
      // its flag but gets no icon or handler.
      this.m_eFlag = defaultContent;


      if (m_wToggleWidget == null)
      {
        Debug.LogError("can not found toggle widget!");
        return;
      }

      this.m_wIconNode = toggle.transform.FindChild("Sprite");
      string spriteName=  GuildUtils.GetFlagSpriteName((GUILD_FLAG)this.m_eFlag);
      U3DUtils.ChangeSprite(this.m_wIconNode, spriteName);
      EventDelegate.Add(this.m_wToggleWidget.onChange, this.OnToggleChange);
    }

    public void OnDelete()
    {
      // The onChange handler added in OnInit is removed before the toggle reference is cleared.
      if (this.m_wToggleWidget != null)
      {
        EventDelegate.Remove(this.m_wToggleWidget.onChange, this.OnToggleChange);
      }
      this.callback = null;
      this.m_wToggleWidget = null;
      this.m_eFlag = 0;
    }

    public void AddCallback(OnActiveCallback cb)
    {
      // Callbacks combine as a multicast delegate, so adding the same one twice makes it run
      // twice.
      this.callback += cb;
    }

    public void RemoveCallback(OnActiveCallback cb)
    {
      this.callback -= cb;
    }

    public delegate void OnActiveCallback(int content);
  }

  public class GuildFlagToggleGroup
  {
    List<GuildFlagToggle> m_lFlagToggleWrappers;
    Transform m_wRoot;
    public GuildFlagToggleGroup() { }

    /// <summary>
    /// rooTransform : toggle集合的父节点
    /// </summary>
    public void OnInit(Transform rootTrans, GuildFlagToggle.OnActiveCallback cb)
    {
      this.m_wRoot = rootTrans;
      if (rootTrans == null)
      {
        Debug.LogError("Toggle Group RootTransform is null!");
        return;
      }

      m_lFlagToggleWrappers = new List<GuildFlagToggle>();
      // Each child of the root, in child order, becomes a toggle sharing cb: child 0 gets flag 1,
      // child 2 gets flag 3.
      for (int idx = 0; idx < m_wRoot.childCount; idx++)
      {
        Transform toggleTrans = m_wRoot.GetChild(idx);
        UIToggle toggle = toggleTrans.GetComponent<UIToggle>();
        GuildFlagToggle toggleWrapper = new GuildFlagToggle();
        toggleWrapper.OnInit(idx + 1, toggle);
        toggleWrapper.AddCallback(cb);
        
        m_lFlagToggleWrappers.Add(toggleWrapper);
      }
    }

    public void OnDelete()
    {
      m_wRoot = null;
      for (int idx = 0; idx < m_lFlagToggleWrappers.Count; idx++)
      {
        m_lFlagToggleWrappers[idx].OnDelete();
      }
      m_lFlagToggleWrappers.Clear();
      m_lFlagToggleWrappers = null;
    }

    public void SetActiveToggleByIdx(int idx)
    {
      // An index at or past the count is ignored; a negative index matches no toggle and so turns
      // them all off.
      if (idx >= m_lFlagToggleWrappers.Count) { return; }

      for (int toggleIdx = 0; toggleIdx < m_lFlagToggleWrappers.Count; toggleIdx++)
      {
        m_lFlagToggleWrappers[toggleIdx].toggle.value = (toggleIdx == idx);
      }
    }
  }
}
