/*
 * Loads the game's UI sprite atlases, fonts and preloaded effect assets through AssetCacheMgr,
 * then serves them to the rest of the UI by name or by item type. Init, InitResources, InitScenes
 * and InitedPrefab each fire asynchronous load requests whose callbacks fill the named atlas
 * fields and the atlasDic and scenesAtlas dictionaries. The shared allAtlasLoaded flag can be set
 * by three separate counters: AddAtlasDic for Init's fixed list, InitAltas for configured
 * preloads, and the prefab-caching callback in InitedPrefab. Whichever counter reaches its target
 * first sets the flag. Lookups such as GetAtlas and getItemAtlas return null until the matching
 * load callback has run.
 */
using LitJson;

using OBRANOR.Config;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class AtlasManager : MonoBehaviour
{
    /// <summary>
    /// Resolved lazily by the Instance getter with FindObjectOfType, so it is null until first
    /// accessed and stays null if no AtlasManager exists in the scene.
    /// </summary>
    private static AtlasManager instance = null;

    public UIAtlas common1;
    public UIAtlas common2;
    public UIAtlas Pack;
    public UIAtlas Equips;
    public UIAtlas Roles;
    public UIAtlas skills;
    public UIAtlas FestivalAtlas;
    public UIAtlas FestivalItemIcon;
    public UIAtlas ActivityBG;

    public Font[] fonts;
    public int preLoadAtlasNum=0;
    public int loadedAtlasNum = 0;

    public bool allAtlasLoaded = false;
    public bool warriorLoaded = false;
    public bool huntsLoaded = false;
    public bool masterLoaded = false;
    /// <summary>
    /// Scene atlases keyed by the loaded object's name; only InitScenes fills it, and the first
    /// entry for a name wins.
    /// </summary>
    public Dictionary<string, UIAtlas> scenesAtlas = new Dictionary<string, UIAtlas>();
    /// <summary>
    /// General atlas lookup keyed by the object's name up to its first dot; filled by AddAtlasDic
    /// and read by GetAtlas.
    /// </summary>
    public Dictionary<string, UIAtlas> atlasDic = new Dictionary<string, UIAtlas>();
    /// <summary>
    /// Atlases from configured Atlas-type preloads, appended in callback order by InitAltas.
    /// </summary>
    List<UIAtlas> initAtlas = new List<UIAtlas>();
    public int iPrefab = 0;
    /// <summary>
    /// Must equal the number of LoadResource calls in Init, which is 30, because every Init
    /// callback ends in AddAtlasDic and that counter is compared to this value. Adding or removing
    /// a load there without updating this means allAtlasLoaded is never set by that path.
    /// </summary>
    private const int initAtlasTotal = 30;
    private int initLoadedNum = 0;
    public static AtlasManager Instance { get {
            if (instance == null)
            {
                instance = FindObjectOfType<AtlasManager>();
            }
            return instance;
            }
    }
    /// <summary>
    /// Underlying values 0 to 3 match the integer type column of ResPreLoad config rows, which
    /// InitResources casts directly to this enum.
    /// </summary>
    public enum ResType
    {
        Skeleton,
        Texture2d,
        Animation,
        Atlas
    }

    public void Start()
    {

    }
    /// <summary>
    /// Issues 30 asynchronous atlas loads. Callbacks named Set... also store the atlas in a
    /// dedicated field before registering it; the Grey variants and the rest go straight to
    /// AddAtlasDic.
    /// </summary>
    public void Init()
    {
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/PackIcon/PackIcon.prefab", SetPack);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/PackIcon/PackIcon_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/RoleIcon/RoleIcon.prefab", SetRoles);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/RoleIcon/RoleIcon_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Common/Common1.prefab", SetCommon);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Common/Common1_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Common/Common2.prefab", SetCommon2);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Common/Common2_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/EquipIcon/EquipIcon.prefab", SetEquip);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Activity/ActivityBG.prefab", SetActivityBG);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/FestivalIcon/FestivalIcon.prefab", SetFestivalAtlas);
         AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/FestivalIcon/FestivalItem.prefab", SetFestivaIconlAtlas);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Task/Task.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Task/Task_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Maps/BossIcon.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Maps/BossIcon_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Maps/MapInfo.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Maps/MapInfo_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/MainTown/MainTown.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/MainTown/MainTown_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Function/Function.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Function/Function_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Wings/WingMain_Atlas.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Wings/WingMain_Atlas_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Equip/EquipInfo.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Equip/EquipInfo_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Fighting/Fighting.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Fighting/Fighting_Grey.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Login/Login.prefab", AddAtlasDic);
        AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Login/Login_Grey.prefab", AddAtlasDic);

        // This runs right after the requests are issued, so it reads true only if all 30 callbacks
        // have already fired by now. Otherwise AddAtlasDic sets the flag when the thirtieth
        // callback arrives.
        allAtlasLoaded = initLoadedNum >= initAtlasTotal;
    }

    /// <summary>
    /// 根据查找获取Font
    /// </summary>
    /// <param name="name">传入Font名称</param>
    /// <returns>返回查找结果</returns>
    public Font GetFont(string name)
    {
        Debug.Log("***************************获取字体中" + name + "list.count" + fonts.Length + "************************************");
        Font result = null;
        // The loop does not break on a match, so when several fonts share a name the last one is
        // returned; with no match the result stays null.
        for (int i = 0; i < fonts.Length; i++)
        {
            Debug.Log("***************************遍历中" + fonts[i].name + "************************************");
            if (fonts[i].name == name)
            {
                result = fonts[i];
                Debug.Log("**************************获取成功************************************");
            }

        }
        Debug.Log("***************************返回结果"+ result + "************************************");
        return result;

    }


    /// <summary>
    /// 初始化资源
    /// </summary>
    public void InitResources()
    {
       
        // These fixed loads pass false and register no callback, so they do not touch any counter
        // or allAtlasLoaded.
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("Textures/Effects/EffIcon.preab", false);
       
        
     
        AssetCacheMgr.Instance.LoadAsset<Texture2D>("Images/Battle/ImperialCrown_Success.png",false);
        AssetCacheMgr.Instance.LoadAsset<Texture2D>("Images/Beam.png", false);
        
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("Textures/Effects/Effects.preab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("Textures/Equip/TransformEffect.preab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("Textures/Effects/Wings_Light_B.preab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("UI/Guide/Guide.preab", false);

        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/chibangshengji01/chibangshengji01_SkeletonData.asset.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/chibangshengji02/chibangshengji02_SkeletonData.asset.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/LuckyNine/Jiugongge_effect_SkeletonData.asset.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/jinbidiaoluo_baoji/jinbidiaoluo_baoji_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/jinbidiaoluo_tx/jinbidiaoluo_tx_SkeletonData.asset.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/LingHunShi_effect/LingHunShi_effect_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/FirstCharge_IconE_1/FirstCharge_IconE_1_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/FirstCharge_IconE_2/FirstCharge_IconE_2_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/ZBXL/ZBXL_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/Merc/M_Relationship_01/M_Relationship_01effect_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/Merc/M_Relationship_02/M_Relationship_02effect_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/Merc/M_Relationship_03/M_Relationship_03effect_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FX/Glass_txlie/Glass_txlie_SkeletonData.asset", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FrameFX/Gnm/Gnm.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<UIAtlas>("FrameFX/RUSH_3/RUSH_3.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<Material>("Images/Gnm/Gnm_Bg_02.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<Material>("Images/Gnm/Gnm_Light_03.prefab", false);
        AssetCacheMgr.Instance.LoadAsset<Material>("Images/Gnm/Gnm_Star_01.prefab", false);
       
  

        // The first pass only counts Atlas rows so that preLoadAtlasNum holds its full target
        // before any InitAltas callback compares against it. For example, rows with types 0, 3, 3,
        // 1 give preLoadAtlasNum 2. The loop assumes config keys run contiguously from 1 to Count.
        for (int i = 1; i <=OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.ResPreLoad>.dataMap.Count; i++)
        {
            var temp = DictionaryExtend.Get<int, ResPreLoad>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.ResPreLoad>.dataMap,i);
            ResType rType = (ResType)temp.type;
            if (rType == ResType.Atlas)
            {
                preLoadAtlasNum++;
            }
        }
        // The second pass dispatches each row by type. Only Atlas rows get a callback, InitAltas,
        // so if the config has no Atlas rows this path never sets allAtlasLoaded. Values outside 0
        // to 3 fall through to default and load nothing.
        for (int i = 1; i <= OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.ResPreLoad>.dataMap.Count; i++)
        {
            var temp = DictionaryExtend.Get<int, ResPreLoad>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.ResPreLoad>.dataMap, i);
            ResType rType = (ResType)temp.type;
            switch (rType)
            {
                case ResType.Skeleton:
                    AssetCacheMgr.Instance.LoadAsset<SkeletonDataAsset>(temp.path,false);
                    break;
                case ResType.Texture2d:
                    AssetCacheMgr.Instance.LoadAsset<Texture2D>(temp.path,false);
                    break;
                case ResType.Animation:
                    AssetCacheMgr.Instance.LoadAsset<UnityEngine.Animation>(temp.path, false);
                    break;
                case ResType.Atlas:
                    AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>(temp.path, InitAltas);
                    break;
                default:
                    break;
            }
        }

        
    }

    /// <summary>
    /// Counts the qualifying bundles first so that each completion callback can report progress as
    /// a fraction and detect the last one.
    /// </summary>
    private void InitedPrefab()
    {

      string path = PathUtil.GetStreamResPath("ui");

        DirectoryInfo folder = new DirectoryInfo(path);
       
        // If the folder is missing, nothing is cached, no callback fires and this path never sets
        // allAtlasLoaded.
        if (Directory.Exists(path))
        {
            int prefabNum = folder.GetFiles().Count(f => IsPrefabBundle(f.Name));

            Debug.Log("---------------!!! prefabNum:" + prefabNum+  "!!!!!  -----------------------");
            foreach (FileInfo file in folder.GetFiles())
            {
                if (IsPrefabBundle(file.Name))
                {
                    string path2 = file.FullName;
                    path2 = path2.Replace("\\", "/");
                    int lastIndex = path2.LastIndexOf("/");
                    int lastIndex2 = path2.LastIndexOf(".");
                    string path3 = "ui" + path2.Substring(lastIndex, lastIndex2 - lastIndex) + ".prefab";


                    // The loading window is captured per file and used inside the callback to
                    // display progress.
                    LoadingWindow loadingWin = UIManager.Instance.getWindow<LoadingWindow>();
                    AssetCacheMgr.Instance.CacheAsset(path3, delegate
                    {
                        Debug.Log("---------------!!! initPre:" + prefabNum + "!!!!!  -----------------------");
                        string str = iPrefab.ToString() + "/" + prefabNum;
                        // Progress is reported before the increment, so the first callback shows
                        // 0/prefabNum.
                        loadingWin.ShowPreFebProgress((float)iPrefab / (float)prefabNum, str);
                        // iPrefab is an instance field that is never reset here, so running this a
                        // second time would start counting from the previous total and the
                        // equality check would not match again.
                        iPrefab++;
                        // Completion needs one callback per qualifying bundle.
                        if (iPrefab == prefabNum)
                        {
                            allAtlasLoaded = true;
                            Debug.Log("---------------!!! allAtlasLoaded:" + prefabNum + "!!!!!  -----------------------");
                            // ClearABs is scheduled by its string name one second later, so
                            // renaming that method silently breaks this call.
                            Invoke("ClearABs", 1f);
                        }
                    });

                }
            }
        }

    }

    /// <summary>
    /// Accepts only ".unity3d" files, excluding manifests and a set of window names. The string
    /// checks are case-sensitive, so "battleLogic" and "checkinWindow" match only with that exact
    /// casing.
    /// </summary>
    private static bool IsPrefabBundle(string name)
    {
        return name.EndsWith(".unity3d") && !name.Contains(".manifest") && !name.Contains("maintownwindow") && !name.Contains("mainwindow") && !name.Contains("dialogmaskwindow") && !name.Contains("reportwindow") && !name.Contains("newguidetaskwindow") && !name.Contains("battleLogic")&& !name.Contains("activitywindow") && !name.Contains("checkinWindow") && !name.Contains("timesaleswindow") && !name.Contains("bindaccountbox");
    }

    /// <summary>
    /// Loads Scene1 through Scene7 from the Scenes folder; each result is handed to SetScenes.
    /// </summary>
    public void InitScenes()
    {
        for (int i = 1; i <= 7;i++)
        {
            AssetCacheMgr.Instance.LoadResource<UnityEngine.GameObject>("Textures/Scenes/Scene" + i+".prefab", SetScenes);
        }

    }
    /// <summary>
    /// Counts every callback, duplicates included. The flag is set only on exact equality with
    /// preLoadAtlasNum, so InitResources must have finished its counting pass before the first
    /// callback arrives.
    /// </summary>
    public void InitAltas(UnityEngine.GameObject atlas)
    {
      
        initAtlas.Add(atlas.GetComponent<UIAtlas>());
        loadedAtlasNum++;
        if (loadedAtlasNum == preLoadAtlasNum)
        {
            allAtlasLoaded = true;
        }
    }

    /// <summary>
    /// AtlasManager runs this from the InitedPrefab completion through Invoke by name; the method
    /// itself only logs and delegates to AssetCacheMgr.
    /// </summary>
    public void ClearABs()
    {
        Debug.Log("---------------!!! ClearABs !!!!!  -----------------------");
        AssetCacheMgr.Instance.ClearABs();

    }
    public void InitAnimation(UnityEngine.GameObject anim)
    {

    }

    public void SetScenes(UnityEngine.GameObject atlas)
    {
        // A repeated name keeps the first atlas registered and ignores later ones.
        if (!scenesAtlas.ContainsKey(atlas.name))
        {
            scenesAtlas.Add(atlas.name, atlas.GetComponent<UIAtlas>());

        }
    }
    public void AddAtlasDic(UnityEngine.GameObject atlas)
    {
        // The key is the part of the name before the first dot. For example,
        // "PackIcon_Grey.prefab" is stored under "PackIcon_Grey".
        string name = atlas.name.Split('.')[0];
        // The counter rises before the duplicate check, so a duplicate name still counts toward
        // initAtlasTotal.
        initLoadedNum++;
        if (initLoadedNum == initAtlasTotal)
        {
            allAtlasLoaded = true;
        }
        if (!atlasDic.ContainsKey(name))
        {
            atlasDic.Add(name, atlas.GetComponent<UIAtlas>());

        }
    }
    /// <summary>
    /// Returns null for names not yet loaded, so callers that run before Init's callbacks finish
    /// get null.
    /// </summary>
    public  UIAtlas GetAtlas(string atlasName)
    {
        if (atlasDic.ContainsKey(atlasName))
        {
           return  atlasDic[atlasName];
        }
        return null;
    }

    /// <summary>
    /// Each Set... callback keeps its own field and also calls AddAtlasDic. Skipping that call
    /// would leave the atlas out of atlasDic and stop the Init counter from reaching 30.
    /// </summary>
    public void SetCommon(UnityEngine.GameObject atlas)
    {
        common1=atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    public void SetCommon2(UnityEngine.GameObject atlas)
    {
        common2 = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }


  
    public void SetRoles(UnityEngine.GameObject atlas)
    {
        Roles=atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    
    public void SetPack(UnityEngine.GameObject atlas)
    {
        Pack = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }

    public void SetEquip(UnityEngine.GameObject atlas)
    {
        Equips = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    public void SetFestivalAtlas(UnityEngine.GameObject atlas)
    {
        FestivalAtlas = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    public void SetFestivaIconlAtlas(UnityEngine.GameObject atlas)
    {
        FestivalItemIcon = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    public void SetActivityBG(UnityEngine.GameObject atlas)
    {
        ActivityBG = atlas.GetComponent<UIAtlas>();
        AddAtlasDic(atlas);
    }
    /// <summary>
    /// Picks an atlas from the item's config row: typeID 0 gives common1, typeID 2 is split by
    /// subType, and any other typeID gives Equips. For example, typeID 2 with subType 10 returns
    /// Roles, while subType 9 returns Equips.
    /// </summary>
    public UIAtlas getItemAtlas(int itemID)
    {
        R2CfgItem i = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, itemID);
        UIAtlas atlas = null;
        if (i.typeID == 0)
        {
            atlas = common1;
        }
        else
        {
            if (i.typeID == 2)
            {
               // 2-0:经验或代币;1:消耗品;2:徽章;3:换装效果;4:坐骑;5:头像框;6:元素觉醒源件;7:元素觉醒核心;8:节日自选道具;9:节日自选材料;10:节日限定时装材料',11:角色进阶材料;12:明月;13:魂玉;14:英雄令;'
                if (i.subType < 8||i.subType==11)
                {
                    atlas = Pack;
                }
                else if (i.subType == 9)
                {
                    atlas = Equips;
                }
                else if (i.subType == 10)
                {
                    atlas = Roles;
                }
                else if (i.subType == 8)
                {
                    atlas = FestivalItemIcon;
                }else if (i.subType == 12 || i.subType == 13 || i.subType == 14)
                {
                    atlas = Pack;
                }

            }
            else
            {
                   atlas = Equips;
            }

        }
        return atlas;
    }
    /// <summary>
    /// Returns the field that SetRoles filled; it is null until RoleIcon.prefab has loaded.
    /// </summary>
    public UIAtlas GetRoleIconAtlas()
    {
        return Roles;
    }
    /// <summary>
    /// Returns the serialized skills field as it is; nothing in this class assigns it.
    /// </summary>
    public UIAtlas GetSkillIconAtlas()
    {
        return skills;
    }
}
