/*
 * Drives the loading screen's tip label, percentage label and progress slider. PreLoadRes closes
 * the login window and starts LoadRes, which caches the prefab of each R2CfgResLoading row from 2
 * to Count, one frame apart, and raises progress as each cache callback fires. When resources,
 * GameData and all atlases are loaded, it opens the main and town windows, removes itself and
 * starts the FirstLoginMgr dialog chain. ShowUpdateResource and ShowPreFebProgress reuse the same
 * widgets for other progress sources.
 */
using OBRANOR.Config;
using OBRANOR.Util;
using System;
using System.Collections;
using UnityEngine;
using Assets.Scripts.R2Core;

public class LoadingWindow : WindowBase 
{
	private Transform _Root;
	private UISlider _progressBar;

	private float _startTime;
	private int _nProgressValue;
	private int _perProgress;
	private bool _bResLoaded = false;
	private bool _bStart = false;

	void Awake()
	{
		_Root = transform;
		_progressBar = _Root.Find("Progress").GetComponent<UISlider>();
		AtlasManager.Instance.Init();
	}

	public void PreLoadRes()
	{
		UIManager.Instance.removeWindow<LoginWindow>();
		StartCoroutine(LoadRes());
	}
	void OnDisable()
	{
		_bStart = false;
	}

	public override void doDestroy()
	{
		base.doDestroy();
	}
	/// <summary>
	/// Completion is keyed to the callback of row Count, not to how many callbacks ran; other
	/// callbacks show the next row's tip with the current index.
	/// </summary>
	void LoadResAction(string path, int index)
	{
		AssetCacheMgr.Instance.CacheAsset(path, () =>
			{
				_nProgressValue += _perProgress;

				if (index == R2CfgResLoading.dataMap.Count)
				{
					_nProgressValue = 100;
					_bResLoaded = true;
				}
				else if (R2CfgResLoading.dataMap.ContainsKey((index + 1)))
				{
					R2CfgResLoading resInfoFeb = R2CfgResLoading.dataMap[(index + 1)];
					string tips = LanguageRead.TextById(resInfoFeb.lanID) + "  " + index + "/" + R2CfgResLoading.dataMap.Count;
					_Root.ChangeLabelTex("Tips", tips);
				}
				SetLoadingPercentage();
			});		
	}
    void LoadingCfgTable()
    {
        // Reads each config table's Count; the total is used only for a debug log above 1000.
        int resLoading = R2CfgResLoading.dataMap.Count;
        int guideSteps = R2CfgGuideSteps.dataMap.Count;
        int lanText = R2CfgLanText.dataMap.Count;
        int item = R2CfgItem.dataMap.Count;
        int map = R2CfgMap.dataMap.Count;
        int mapContainer = R2CfgMapContainer.dataMap.Count;
        int skill = R2CfgSkill.dataMap.Count;
        int monster = R2CfgMonster.dataMap.Count;
        int taskDaily = R2CfgTaskDaily.dataMap.Count;
        int taskGrowth = R2CfgTaskGrowth.dataMap.Count;
        int taskLiveness = R2CfgTaskLiveness.dataMap.Count;
        int sum = resLoading + guideSteps + lanText + item + map + mapContainer + skill + monster + taskDaily + taskGrowth + taskLiveness;
        if (sum > 1000)
            LoggerHelper.Debug("LoadingCfgTable Finish" + sum);
    }

    IEnumerator LoadRes()
	{
		// Waits a single frame, not until the atlases finish; the checks inside the loop wait for
		// them.
		if ( !AtlasManager.Instance.allAtlasLoaded)
		{
			yield return 0;
		}

		// uis 加载完成
		R2CfgResLoading resInfoCSV = R2CfgResLoading.dataMap[(1)];
		string tips = LanguageRead.TextById(resInfoCSV.lanID) + "  " + 1 + "/" + R2CfgResLoading.dataMap.Count;
		_Root.ChangeLabelTex("Tips", tips);
        LoadingCfgTable();
        // Integer division: with 6 rows each step is 16, so the five cached rows reach 80 and the
        // last callback sets 100; with more than 100 rows the step is 0.
        _perProgress = 100 / R2CfgResLoading.dataMap.Count;
		while (!_bStart)
		{
			if (!_bResLoaded)
			{
				for (int i = 2; i <= R2CfgResLoading.dataMap.Count; ++i)
				{
					R2CfgResLoading resInfo = R2CfgResLoading.dataMap[(i)];
					string path = resInfo.path + "/" + resInfo.name + ".prefab";
					LoadResAction(path, i);

					// Past 90 percent the tip shows the last row as Count/Count.
					if (_nProgressValue > 90)
					{
						R2CfgResLoading resInfoLast = R2CfgResLoading.dataMap[R2CfgResLoading.dataMap.Count];
						string tipsLast = LanguageRead.TextById(resInfoLast.lanID) + "  " + R2CfgResLoading.dataMap.Count + "/" + R2CfgResLoading.dataMap.Count;
						_Root.ChangeLabelTex("Tips", tipsLast);
					}

					yield return 0;
				}
			}
			if ( !_bResLoaded || !GameData.Instance.bDataLoaded || !AtlasManager.Instance.allAtlasLoaded)
			{
				yield return 0;
			}
			if (_bResLoaded && GameData.Instance.bDataLoaded && AtlasManager.Instance.allAtlasLoaded)
			{
				UIManager.Instance.Init();
                UIManager.Instance.openMainWindow();
				if(GameData.Instance.playerData.iLv == 1 && GameData.Instance.playerData.iExpr == 0)
				{
                    UIManager.Instance.openWindow<MainTownWindow>();
                    UIManager.Instance.removeWindow<LoadingWindow>();
				}
				else
				{
					UIManager.Instance.openWindow<MainTownWindow>();
					UIManager.Instance.removeWindow<LoadingWindow>();
				}
				// m_bCanBeginGuide must be false before the chain starts, because
				// FirstLoginMgr.CheckNext ignores calls while it is true.
				Singleton<FirstLoginMgr>.Instance.Logined = false;
				GameManager.Instance.m_bCanBeginGuide = false;
				Singleton<FirstLoginMgr>.Instance.CheckShowLoginWindow();
				// Clearing these flags lets a later load run again; _bStart ends the loop, and
				// OnDisable also resets it.
				_bResLoaded = false;
				GameData.Instance.bDataLoaded = false;
				_bStart = true;
				if (_bStart)
				{
					Debug.Log("************************  LoginWindow bDataLoaded  _bStart:" + _bStart + "******************************* ");
				}
			}
		}
	}

	void SetLoadingPercentage()
	{
		// Caps at 100 so the label never exceeds 100 percent and the slider never passes 1.
		if (_nProgressValue >= 100)
		{
			_nProgressValue = 100;
		}
		_Root.ChangeLabelTex("ProgressValue", _nProgressValue.ToString("F0") + "%");
		_progressBar.value = _nProgressValue/100f;
	}

    public void ShowTips(string tips)
    {
        _Root.ChangeLabelTex("Tips", tips);
    }

    public void ShowUpdateResource(UpdateMgr mgr,string tips)
    {
        _Root.ChangeLabelTex("Tips", tips);
        StartCoroutine(ShowProgress(mgr));
    }

    public void ShowPreFebProgress(float progress, string num)
    {
        // progress is a fraction from 0 to 1; the label shows it as a whole percent.
        _progressBar.value = progress;
        _Root.ChangeLabelTex("Tips", "加载预设资源：" + num);
        _Root.ChangeLabelTex("ProgressValue", (progress*100f).ToString("F0") + "%");
    }

    /// <summary>
    /// Polls mgr.Progress every 0.1 s and stops once it reaches 1.
    /// </summary>
    IEnumerator ShowProgress(UpdateMgr mgr)
    {
        while (true)
        {
            _progressBar.value = mgr.Progress;
            _Root.ChangeLabelTex("ProgressValue", (mgr.Progress * 100f).ToString("F0") + "%");            
            yield return new WaitForSeconds(0.1f);
            if (mgr.Progress >= 1)
                break;
        }         
    }
}
