/*
 * Handles session-level game logic: it registers a handler for message 3504, sends heartbeats,
 * checks whether a function is unlocked, and resets the client for auto logon. When message 3504
 * arrives, the handler clears needAutoLogan and shows a hint box whose callback tears the session
 * down and opens the login window. AutoLogon reads that flag: after a replace notice it skips one
 * call and re-arms itself. The function check combines a config row with player, map and guild
 * data.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;

public class GameLogic : Singleton<GameLogic> {

	/// <summary>
	/// Cleared by ReplaceNotice so the next AutoLogon call skips its reset and platform login.
	/// </summary>
	private bool needAutoLogan = true;

    public GameLogic()
    {
        (Singleton<MessageDispatcher>.Instance).RegeditMsgFunc((short)3504, new MessageDispatcher.GameMsgFunc(ReplaceNotice));
    }

    public void Init()
    {
        // Re-arms auto logon so a replace notice from an earlier session does not suppress it.
        needAutoLogan = true;
    }

    /// <summary>
    /// 被替换通知
    /// </summary>
    /// <param name="bytes"></param>
	private void ReplaceNotice(LanveTo.ByteArray bytes)
    {
        needAutoLogan = false;
        // The callback ignores ok, so the teardown runs on any close, and the connection drops
        // before the login window opens.
        Singleton<MsgBoxMgr>.Instance.ShowHintBox("Error", LanguageRead.TextById("error1003"), delegate(bool ok)
        {
            Singleton<UIManager>.Instance.clearWindows();
            Singleton<GameData>.Instance.ClearData();
            Singleton<AssetCacheMgr>.Instance.ClearLoad();
            BattleLogic.Instance.AbortBattle();
            Network.Instance.DisConnect();
            Singleton<UIManager>.Instance.openWindow<LoginWindow>();
        });
        return;
    }

    /// +++++++++++++++++++++++++++++++++心跳++++++++++++++++++++++++++++++++++++
	public void ReqHeart()
    {
        LanveTo.C2G_PLAYER_HEARTBEAT p = new LanveTo.C2G_PLAYER_HEARTBEAT();
        Network.Instance.GetMsgSender().Send<LanveTo.C2G_PLAYER_HEARTBEAT>(p);
    }

	public static void showMessage(string str)
	{
		Debug.Log(str);
	}
	
	public static bool ShowFuncEnableTip(int id, bool noTips = false)
	{
		// Inverted result: true means the function is blocked, and the tip still shows unless
		// noTips is set.
		return !CheckFuncEnable(id, noTips);
	}

    public static bool CheckFuncEnable(int id, bool noTips = false)
    {
        R2CfgFuncEnable cfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgFuncEnable>.dataMap, id);
        // With no config row the function counts as enabled and no tip is shown.
        if (cfg == null)
            return true;

        bool isEnable = true; ;
        // The level gate applies only when regenerateLv is 0. With roleLv 20 and iLv 10, the check
        // fails for a fresh account but passes after regeneration.
        if (cfg.roleLv > 0 && Singleton<GameData>.Instance.playerData.iLv < cfg.roleLv && Singleton<GameData>.Instance.playerData.accInfo.regenerateLv == 0)
        {
            isEnable = false;
        }

        if (cfg.mapId != 0)
        {
            R2CfgMap _cfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgMap>.dataMap, cfg.mapId);
            int _val = _cfg.mapId;
            if (_val > 0 && Singleton<GameData>.Instance.mapdata.LatestMapID < _val)
            {
                isEnable = false;
            }
        }

        if (cfg.vipLv > 0 && Singleton<GameData>.Instance.playerData.iVipLv < cfg.vipLv)
        {
            isEnable = false;
        }

        if (cfg.glv > 0 && Singleton<GameData>.Instance.guildData.glv < cfg.glv)
        {
            isEnable = false;
        }

        if (cfg.regeneratelv > 0 && PlayerData.Data.accInfo.regenerateLv < cfg.regeneratelv)
        {
            isEnable = false;
        }

        // For this id, reaching the map or meeting the VIP level alone is enough, and this
        // overrides every earlier check. With vipLv 3 and player VIP 5, the function is enabled
        // even if the map has not been reached.
        if (id == (int)ERoleFuncEnableID.Torrent_Sweeping && cfg.mapId != 0 && cfg.vipLv > 0)
        {
            R2CfgMap _cfg = DictionaryExtend.Get(R2ConfigBase<int, R2CfgMap>.dataMap, cfg.mapId);
            int _val = _cfg.mapId;
            if ((_val > 0 && Singleton<GameData>.Instance.mapdata.LatestMapID >= _val) || 
                Singleton<GameData>.Instance.playerData.iVipLv >= cfg.vipLv)
            {
                isEnable = true;
            }
            else
            {
                isEnable = false;
            }
        }


        if (!isEnable)
        {
            // A tip needs the tip setting on and a non-empty text key.
            if (!noTips && !string.IsNullOrEmpty(cfg.disableTip))
                TipsManager.Instance.ShowTips(LanguageRead.TextById(cfg.disableTip), R2Color.Tip_Round_Red);
            return false;
        }

        return true;
    }

    public void AutoLogon()
    {
        
        if (needAutoLogan == false)
        {
            Debug.Log("replace,so do not autologon!");
            // The skip happens once, because the flag resets for the next call.
            needAutoLogan = true;
            return;
        }
		Debug.Log("AutoLogon:clearWindows");
        Singleton<UIManager>.Instance.clearWindows();
		Debug.Log("AutoLogon:ClearData");
        Singleton<GameData>.Instance.ClearData();
		Debug.Log("AutoLogon:ClearLoad");
        Singleton<AssetCacheMgr>.Instance.ClearLoad();
		Debug.Log("AutoLogon:AbortBattle");
        BattleLogic.Instance.AbortBattle();
        Debug.Log("AutoLogon:DisConnect");
        Network.Instance.DisConnect();
		Debug.Log("AutoLogon:openWindow");
        Debug.Log("AutoLogon:finish clean!");
        Debug.Log("----------------- AutoLogon -----------------");
        Singleton<UIManager>.Instance.openWindow<LoginWindow>();
        PlatformSdkLogin.Login(PlatformSdkLogin.LoginType.android_auto);
        Debug.Log("----------------- android_Logon -----------------");
    }
}
