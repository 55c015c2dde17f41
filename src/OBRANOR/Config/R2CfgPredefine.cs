/*
 * Declares game configuration tables as protobuf-net contracts, along with the generic base class
 * that loads them. Each table class derives from R2ConfigBase<U, T> with itself as T, so every
 * table gets its own static map of rows keyed by U. The first read of dataMap loads the binary
 * asset Data/<class name> and deserializes it into a Dictionary<U, T>. That same read also counts
 * the table toward CSVReaderMgr's loading progress. dataList and R2ConfigMgr.Get read through that
 * same map, and Clear drops the cached map and list so that the next read reloads from the asset.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.Linq;
using UnityEngine;
namespace OBRANOR.Config
{
    /// <summary>
    /// This table is keyed by string rather than int, so its rows are looked up through dataMap
    /// directly; R2ConfigMgr.Get only accepts int-keyed tables.
    /// </summary>
    [ProtoContract]
	public class R2CfgPredefine: R2ConfigBase<string, R2CfgPredefine>{
		/// <summary>
		/// The ProtoMember numbers are the field tags in the binary data files. Renumbering or
		/// reusing a tag in any table here makes existing data files deserialize into the wrong
		/// fields, so a new field needs a new number.
		/// </summary>
		[ProtoMember(1)]
		public string DefineID; //id
		[ProtoMember(2)]
		public int EnumValue; //枚举值
		[ProtoMember(3)]
		public int ServerListPathType; //Server list path type
		[ProtoMember(4)]
		public string serverListPath; //Server list file path
		[ProtoMember(5)]
		public string AnnouncementPath; //Announcement path
		[ProtoMember(6)]
		public string ResourceServerPath; //Resource server path
		[ProtoMember(7)]
		public string MaintainConfigPath; //Maintain config path
		[ProtoMember(8)]
		public string DownloadLink; //下载链接根目录
	}

    [ProtoContract]
	public class R2CfgRandomName: R2ConfigBase<int, R2CfgRandomName>{
		[ProtoMember(1)]
		public int NameID; //编号
		[ProtoMember(2)]
		public string MaleName; //男姓名
		[ProtoMember(3)]
		public string FemaleName; //女姓名
	}

    [ProtoContract]
	public class R2CfgRandomNamePT: R2ConfigBase<int, R2CfgRandomNamePT>{
		[ProtoMember(1)]
		public int NameID; //编号
		[ProtoMember(2)]
		public string MaleName; //男姓名
		[ProtoMember(3)]
		public string FemaleName; //女姓名_
	}

    [ProtoContract]
	public class R2CfgResLoading: R2ConfigBase<int, R2CfgResLoading>{
		[ProtoMember(1)]
		public int ResId; //AI_等级_动作_序号
		[ProtoMember(2)]
		public string lanID; //语言ID
		[ProtoMember(3)]
		public string path; //资源地址
		[ProtoMember(4)]
		public string name; //资源名称
	}

    [ProtoContract]
	public class R2CfgRoleExp: R2ConfigBase<int, R2CfgRoleExp>{
		[ProtoMember(1)]
		public int lv; //阶级
		[ProtoMember(2)]
		public int lvexp; //到达下个等阶所需的经验值
	}

    [ProtoContract]
	public class R2CfgSealFix: R2ConfigBase<int, R2CfgSealFix>{
		[ProtoMember(1)]
		public int sealId; //封印Id
		/// <summary>
		/// A repeated field with no entries writes nothing to the protobuf stream, and this field
		/// has no initializer, so after loading it can be null rather than empty; the same holds
		/// for every List field in these tables.
		/// </summary>
		[ProtoMember(2)]
		public List<string> attrs; //固定词条
	}

    [ProtoContract]
	public class R2CfgSealRate: R2ConfigBase<int, R2CfgSealRate>{
		[ProtoMember(1)]
		public int attrId; //词条ID
		[ProtoMember(2)]
		public List<int> range1; //第1个范围
		[ProtoMember(3)]
		public List<int> range2; //第2个范围
		[ProtoMember(4)]
		public List<int> range3; //第3个范围
	}

    [ProtoContract]
	public class R2CfgSealStren: R2ConfigBase<int, R2CfgSealStren>{
		[ProtoMember(1)]
		public int strenLv; //强化等级
		[ProtoMember(2)]
		public int attrAdd; //属性加成
	}

    [ProtoContract]
	public class R2CfgShopLv: R2ConfigBase<int, R2CfgShopLv>{
		/// <summary>
		/// R2CfgShopLv and R2CfgShopNewWorld use the same tag numbers for different fields (index
		/// is tag 4 here and tag 1 in R2CfgShopNewWorld), so data written for one cannot be read as
		/// the other.
		/// </summary>
		[ProtoMember(1)]
		public int lv; //类别
		[ProtoMember(2)]
		public int itemId; //物品编号
		[ProtoMember(3)]
		public int num; //可以购买次数(-1无限次)
		[ProtoMember(4)]
		public int index; //序号（废弃）
	}

    [ProtoContract]
	public class R2CfgShopNewWorld: R2ConfigBase<int, R2CfgShopNewWorld>{
		[ProtoMember(1)]
		public int index; //序号（废弃）
		[ProtoMember(2)]
		public int itemId; //物品编号
		[ProtoMember(3)]
		public int num; //可以购买次数(-1无限次)
		[ProtoMember(4)]
		public int refresh; //刷新周期（小时）
	}

    [ProtoContract]
	public class R2CfgSkill: R2ConfigBase<int, R2CfgSkill>{
		[ProtoMember(1)]
		public int skillId; //技能ID
		[ProtoMember(2)]
		public int career; //职业
		[ProtoMember(3)]
		public string lanNameID; //技能名称ID
		[ProtoMember(4)]
		public string skillIcon; //技能图标
		[ProtoMember(5)]
		public int skillType; //技能类型
		[ProtoMember(6)]
		public int openLv; //开启等级
		[ProtoMember(7)]
		public string lanTextID; //技能描述
	}

    [ProtoContract]
	public class R2CfgSkillLevel: R2ConfigBase<int, R2CfgSkillLevel>{
		[ProtoMember(1)]
		public int skillID2; //技能ID2
		[ProtoMember(2)]
		public int roleLv; //人物等级
		[ProtoMember(3)]
		public int resUpgrade; //升级资源
		[ProtoMember(4)]
		public float mp; //蓝量消耗
		[ProtoMember(5)]
		public string lanDescID; //技能描述ID
		[ProtoMember(6)]
		public string action1; //动作1
		[ProtoMember(7)]
		public List<int> hurtEffect1; //伤害1
		[ProtoMember(8)]
		public string action2; //动作2
		[ProtoMember(9)]
		public List<int> hurtEffect2; //伤害2
	}

    [ProtoContract]
	public class R2CfgSkillNodeType: R2ConfigBase<int, R2CfgSkillNodeType>{
		[ProtoMember(1)]
		public int nodeId; //帧数点
		[ProtoMember(2)]
		public int damageType; //攻击类型
	}

    [ProtoContract]
	public class R2CfgSkillSpecLv: R2ConfigBase<int, R2CfgSkillSpecLv>{
		[ProtoMember(1)]
		public int career; //职业
		[ProtoMember(2)]
		public int specLv2; //特殊倍率2
		[ProtoMember(3)]
		public float attrPercent; //属性百分比
		[ProtoMember(4)]
		public List<int> attrIds; //属性编号
	}

    [ProtoContract]
	public class R2CfgSoul: R2ConfigBase<int, R2CfgSoul>{
		[ProtoMember(1)]
		public int key; //id
		[ProtoMember(2)]
		public int mainAttrID1; //主属性编号1
		[ProtoMember(3)]
		public float mainAttrFixedVal1; //主属性固定值1
		[ProtoMember(4)]
		public float mainAttrVal1; //主属性成长系数1
		[ProtoMember(5)]
		public int mainAttrID2; //主属性编号2
		[ProtoMember(6)]
		public float mainAttrFixedVal2; //主属性固定值2
		[ProtoMember(7)]
		public float mainAttrVal2; //主属性成长系数2
	}

    [ProtoContract]
	public class R2CfgSoulIcon: R2ConfigBase<int, R2CfgSoulIcon>{
		[ProtoMember(1)]
		public int Key; //装备灵魂Id
		[ProtoMember(2)]
		public List<string> soulIcon; //灵魂图标
	}

    [ProtoContract]
	public class R2CfgSoulRes: R2ConfigBase<int, R2CfgSoulRes>{
		[ProtoMember(1)]
		public int lv; //等级
		[ProtoMember(2)]
		public int lvExpr; //到达下个等级所需经验
		[ProtoMember(3)]
		public int expr; //消耗经验
		[ProtoMember(4)]
		public int resID; //所需资源编号
		[ProtoMember(5)]
		public int resNum; //所需资源个数
		[ProtoMember(6)]
		public int toGrade; //突破前等级
	}

    [ProtoContract]
	public class R2CfgStoneShop: R2ConfigBase<int, R2CfgStoneShop>{
		[ProtoMember(1)]
		public int itemId; //物品ID
		[ProtoMember(2)]
		public int diamond; //消耗物品数量（约定 0 不作为兑换）
	}

    [ProtoContract]
	public class R2CfgStrengthen: R2ConfigBase<int, R2CfgStrengthen>{
		[ProtoMember(1)]
		public int strenLv; //强化等级
		[ProtoMember(2)]
		public List<float> strenRate; //强化属性
		[ProtoMember(3)]
		public List<float> strenRate_onetime; //强化所需资源（黑铁/钛合金/秘银/星银/绯红/灿金/光明/曜日/曦月）
	}

    [ProtoContract]
	public class R2CfgSuit: R2ConfigBase<int, R2CfgSuit>{
		[ProtoMember(1)]
		public int suitID; //套装编号
		[ProtoMember(2)]
		public string lanNameID; //名称
		[ProtoMember(3)]
		public string lanTextID; //信息描述ID
		[ProtoMember(4)]
		public List<int> item; //包含的装备ID
		[ProtoMember(5)]
		public int suitMax; //套装效果显示数量
	}

    [ProtoContract]
	public class R2CfgSuitAffect: R2ConfigBase<int, R2CfgSuitAffect>{
		[ProtoMember(1)]
		public int sID; //套装编号
		[ProtoMember(2)]
		public int haveAttr; //装备数量
		[ProtoMember(3)]
		public List<string> attr; //属性效果
		[ProtoMember(4)]
		public List<string> skill; //激活技能
		[ProtoMember(5)]
		public int effect; //套装特殊效果编号
	}

    [ProtoContract]
	public class R2CfgSuitEffectType: R2ConfigBase<int, R2CfgSuitEffectType>{
		[ProtoMember(1)]
		public int effectID; //效果Id
		[ProtoMember(2)]
		public int rate; //触发几率（以万为单位）
		[ProtoMember(3)]
		public int etype; //效果类型
		[ProtoMember(4)]
		public int param1; //参数1
		[ProtoMember(5)]
		public int param2; //参数2
	}

    [ProtoContract]
	public partial class R2CfgTaskDaily: R2ConfigBase<int, R2CfgTaskDaily>{
		[ProtoMember(1)]
		public int taskId; //任务ID
		[ProtoMember(2)]
		public int maxCount; //总次数
		[ProtoMember(3)]
		public string lanNameID; //名字ID
		[ProtoMember(4)]
		public string description; //详情描述
		[ProtoMember(5)]
		public int liveness; //获得活跃值
		[ProtoMember(6)]
		public int windowID; //界面ID
		[ProtoMember(7)]
		public int enable; //免费直接完成花费
		[ProtoMember(8)]
		public string icon; //任务描述界面图标
	}

    [ProtoContract]
	public class R2CfgTaskGrowth: R2ConfigBase<int, R2CfgTaskGrowth>{
		[ProtoMember(1)]
		public int theTaskId; //任务ID
		[ProtoMember(2)]
		public int showProgress; //前端展示
		[ProtoMember(3)]
		public int val; //完成度
		[ProtoMember(4)]
		public string lanNameID; //名字ID
		[ProtoMember(5)]
		public string description; //详情描述
		[ProtoMember(6)]
		public List<string> reward; //奖励
	}

    [ProtoContract]
	public class R2CfgTaskKing: R2ConfigBase<int, R2CfgTaskKing>{
		[ProtoMember(1)]
		public int taskId; //任务ID
		[ProtoMember(2)]
		public string description; //详情描述
		[ProtoMember(3)]
		public int windowID; //界面ID
		[ProtoMember(4)]
		public string icon; //任务描述界面图标
	}

    [ProtoContract]
	public partial class R2CfgTaskLiveness: R2ConfigBase<int, R2CfgTaskLiveness>{
		[ProtoMember(1)]
		public int taskId; //活跃任务ID
		[ProtoMember(2)]
		public int taskVal; //由原始的%转化而来
		[ProtoMember(3)]
		public string lanNameID; //名字
		[ProtoMember(4)]
		public List<string> reward; //奖励
		/// <summary>
		/// vip1 through vip15 hold tags 5 to 19 in order, and liveness follows at tag 20, so
		/// another VIP level field needs a tag above 20 rather than a renumbering.
		/// </summary>
		[ProtoMember(5)]
		public List<string> vip1; //VIP1额外奖励
		[ProtoMember(6)]
		public List<string> vip2; //VIP2额外奖励
		[ProtoMember(7)]
		public List<string> vip3; //VIP3额外奖励
		[ProtoMember(8)]
		public List<string> vip4; //VIP4额外奖励
		[ProtoMember(9)]
		public List<string> vip5; //VIP5额外奖励
		[ProtoMember(10)]
		public List<string> vip6; //VIP6额外奖励
		[ProtoMember(11)]
		public List<string> vip7; //VIP7额外奖励
		[ProtoMember(12)]
		public List<string> vip8; //VIP8额外奖励
		[ProtoMember(13)]
		public List<string> vip9; //VIP9额外奖励
		[ProtoMember(14)]
		public List<string> vip10; //VIP10额外奖励
		[ProtoMember(15)]
		public List<string> vip11; //VIP11额外奖励
		[ProtoMember(16)]
		public List<string> vip12; //VIP12额外奖励
		[ProtoMember(17)]
		public List<string> vip13; //VIP13额外奖励
		[ProtoMember(18)]
		public List<string> vip14; //VIP14额外奖励
		[ProtoMember(19)]
		public List<string> vip15; //VIP15额外奖励
		[ProtoMember(20)]
		public int liveness; //获得活跃值
	}

    [ProtoContract]
	public class R2CfgTaskNewbie: R2ConfigBase<int, R2CfgTaskNewbie>{
		[ProtoMember(1)]
		public int taskId; //任务ID
		[ProtoMember(2)]
		public int taskType; //类型
		[ProtoMember(3)]
		public int maxCount; //总次数
		[ProtoMember(4)]
		public string lanNameID; //名字ID
		[ProtoMember(5)]
		public string lanDescId; //描述ID
		[ProtoMember(6)]
		public int windowID; //界面ID
		[ProtoMember(7)]
		public int guideId; //引导ID
		[ProtoMember(8)]
		public int mapId; //地图ID
		[ProtoMember(9)]
		public int careerGet; //职业
	}

    [ProtoContract]
	public class R2CfgTaskRegenerate: R2ConfigBase<int, R2CfgTaskRegenerate>{
		[ProtoMember(1)]
		public int regenerageLv; //重生等级
		[ProtoMember(2)]
		public int taskId; //任务ID
		[ProtoMember(3)]
		public string lanNameID; //名字ID
		[ProtoMember(4)]
		public string description; //描述
		[ProtoMember(5)]
		public int jumpPageId; //跳转界面编号
		[ProtoMember(6)]
		public string icon; //图标
	}

    [ProtoContract]
	public class R2CfgVIP: R2ConfigBase<int, R2CfgVIP>{
		[ProtoMember(1)]
		public int vipLv; //vip阶段
		[ProtoMember(2)]
		public int expr; //累计购买经验（到达该等级所需）
		[ProtoMember(3)]
		public float exchangeRate; //vip兑换活力倍率
		[ProtoMember(4)]
		public int upgradeValue; //升级VIP所需金额
		[ProtoMember(5)]
		public int accumValue; //累计升级该等级VIP所需金额
		[ProtoMember(6)]
		public List<string> rights; //特权
		[ProtoMember(7)]
		public List<int> addRight; //强化经验特权加成（废弃）
	}

    [ProtoContract]
	public class R2CfgVIPExprPack: R2ConfigBase<int, R2CfgVIPExprPack>{
		[ProtoMember(1)]
		public int packId; //礼包编号
		[ProtoMember(2)]
		public int expr; //可获得经验
		[ProtoMember(3)]
		public int diamond; //需要消耗钻石
	}

    [ProtoContract]
	public class R2CfgValleyReward: R2ConfigBase<int, R2CfgValleyReward>{
		[ProtoMember(1)]
		public int ID; //id
		[ProtoMember(2)]
		public List<int> rank; //排名
		[ProtoMember(3)]
		public int gold; //金币奖励
		[ProtoMember(4)]
		public int prestige; //声望奖励
	}

    [ProtoContract]
	public class R2CfgWingUpgrade: R2ConfigBase<int, R2CfgWingUpgrade>{
		[ProtoMember(1)]
		public int key; //key
		[ProtoMember(2)]
		public List<string> useResouces; //当前Key所需资源
		[ProtoMember(3)]
		public List<string> addAttrs; //当前key所加属性
		[ProtoMember(4)]
		public List<string> upgradeResouces; //升级下一级所需资源
		[ProtoMember(5)]
		public List<string> updateAttrs; //升级到下一级的属性增长量
	}

   	/// <summary>
   	/// T is the deriving class itself, which gives each table its own copy of the static fields
   	/// below and lets Clone and the maps be typed as that table.
   	/// </summary>
   	public abstract class R2ConfigBase<U, T> where T:R2ConfigBase<U, T>
	{
        /// <summary>
        /// Derived tables keep their implicit public parameterless constructor, which is the one
        /// FormatCSVData finds through GetConstructor(Type.EmptyTypes).
        /// </summary>
        protected R2ConfigBase(){}

		/// <summary>
		/// Built lazily from dataMap on first read and cached; Clear resets it together with the
		/// map, so the next read rebuilds it from the reloaded rows.
		/// </summary>
		private static List<T> m_dataList;

		/// <summary>
		/// Null means not loaded: the dataMap getter loads it when it is null, and Clear sets it
		/// back to null.
		/// </summary>
		private static Dictionary<U, T> m_dataMap = null;

        public static Dictionary<U, T> dataMap
        {
            get
            {
                // The null check runs on every read, so the asset is loaded once per table until
                // Clear, and the progress counter below is tied to that first load.
                if (m_dataMap == null)
                {
                    string configName = typeof(T).Name;
                    GetDataMap1();
                    // Only tables listed in CSVReaderMgr.mLoadingCSV count toward loading
                    // progress. With three names listed, for example, the third listed table to
                    // load takes mNLoadingNum from 2 to 3 and sets _bCSVLoaded. A table that loads
                    // as empty still counts, because GetDataMap1 has already assigned a map by
                    // this point.
                    if (CSVReaderMgr.mLoadingCSV.Contains(configName))
                    {
                        CSVReaderMgr.mNLoadingNum += 1;
                        if (CSVReaderMgr.mNLoadingNum == CSVReaderMgr.mLoadingCSV.Count())
                            CSVReaderMgr._bCSVLoaded = true;
                    }
                }
                return m_dataMap;
            }
        }

        public static List<T> dataList
        {
            get
            {
                // The values are copied once, in the map's enumeration order, so rows added to
                // dataMap after this first read do not appear in the list.
                if (m_dataList == null)
                {
                    m_dataList = new List<T>();
                    foreach (var v in dataMap.Values)
                    {
                        m_dataList.Add(v);
                    }
                }
                return m_dataList;
            }
        }

        /// <summary>
        /// The asset name is the class name itself, so renaming a table class means its asset must
        /// be renamed too.
        /// </summary>
        protected static void GetDataMap1()
        {
            var resFile = "Data/" + typeof(T).Name;
            TextAsset ta = null;
            // In play mode the asset goes through AssetCacheMgr. Outside play mode it is read with
            // Resources.Load, which needs the asset at Data/<class name> under a Resources folder.
            if (Application.isPlaying)
            {
                ta = Singleton<AssetCacheMgr>.Instance.LoadAsset<TextAsset>(resFile, false);
            }
            else
            {
                ta = Resources.Load<TextAsset>(resFile);
            }
            if (ta != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(ta.bytes))
                {
                    try
                    {
                        // The whole asset is one serialized Dictionary<U, T>, so the keys come
                        // from the data rather than from any field of the row.
                        m_dataMap = ProtoBuf.Serializer.Deserialize<Dictionary<U, T>>(ms);
                    }
                    catch
                    {
                        // Any deserialization failure is swallowed without logging and leaves an
                        // empty table, so a corrupt or mismatched asset looks like a table with no
                        // rows.
                        m_dataMap = new Dictionary<U, T>();
                    }
                }
            }
            else
            {
                // A missing asset also gives an empty map rather than null, so this path never
                // hands a null map to dataMap's callers.
                m_dataMap = new Dictionary<U, T>();
            }
        }

		/// <summary>
		/// This builds the map from CSV instead. The file name comes from a public field named
		/// fileName on T, read by reflection with a null instance, so the field must be static. The
		/// rows are parsed by R2ConfigMgr.FormatData, and the elapsed milliseconds are logged.
		/// </summary>
		protected static void GetDataMap()
		{
			System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
			watch.Start();

			Type t = typeof(T);
			System.Reflection.FieldInfo field = t.GetField("fileName");
			if (field != null)
			{
				string fileName = field.GetValue(null) as string;
				object obj = Singleton<R2ConfigMgr>.Instance.FormatData<T>(fileName);
				         
				// FormatData builds a Dictionary<int, T>, so this cast yields the map only when U
				// is int; for other key types, or when parsing returned null, m_dataMap is set to
				// null.
				m_dataMap =  obj as Dictionary<U, T>;
			}
			else
			{
                // Without the field, the table becomes empty after an error is logged, instead of
                // throwing.
                Debug.LogError(string.Format("{0} file name field is null.", typeof(T).ToString()));
				m_dataMap = new Dictionary<U, T>();
			}
			
			watch.Stop();
            OBRANOR.Util.LoggerHelper.Info(string.Format("{0} time: {1}", t, watch.ElapsedMilliseconds));
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares its List fields with the cached row, so
        /// changing a list on the clone changes the table.
        /// </summary>
        public virtual T Clone()
		{ return (T) MemberwiseClone(); }

		/// <summary>
		/// This resets only this one table T, and other tables keep their cached data. It does not
		/// reset the CSVReaderMgr progress counter.
		/// </summary>
		public  static void Clear()
		{ m_dataMap = null; m_dataList = null; }

	}

    
}
