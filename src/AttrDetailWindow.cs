/*
 * Fills the header of an attribute detail window: avatar icon, level, name, career icon and name,
 * and a score. The window title and score caption are localized fixed text. The other fields come
 * from either the player's own data or a mercenary's config and slot data. ShowRoleInfo and
 * ShowMercenaryInfo each collect these values and pass them to ShowInfo, which writes every widget
 * wired in the prefab.
 */
using UnityEngine;
using OBRANOR.Config;

public class AttrDetailWindow : WindowBase 
{
	
	// 界面名称
	public UILabel m_OUIName;	
	// 头像图标
	public UISprite m_oIcon;
	// 角色等级
	public UILabel m_oRoleLv;
	// 角色名称
	public UILabel m_oRoleName;
	// 职业图标
	public UISprite m_oProfessionIcon;
	// 职业名称
	public UILabel m_oProfessionName;
	// 评分文本
	public UILabel m_oGradeName;
	// 评分数值
	public UILabel m_oGradeValue;
	// 属性列表
	public AddAttrDetailItem addAttrDetailItem;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// 显示相关UI
	void ShowUI() {
		PlayerData pd = Singleton<GameData>.Instance.playerData;
		if(null == pd) {
			return;
		}
		RoleData role = Singleton<GameData>.Instance.roleData;
		if(null == role) {
			return;
		}
		// 界面名称
		if(null != m_OUIName) { m_OUIName.text = LanguageRead.TextById("Basic_220"); }
		// 头像图标
		if(null != m_oIcon) { m_oIcon.spriteName = pd.strIcon; }
		// 角色等级
		if(null != m_oRoleLv) { m_oRoleLv.text = LanguageRead.TextById("Basic_302") + pd.iLv; }
		// 角色名称
		if(null != m_oRoleName) { m_oRoleName.text = pd.strRoleName; }
		// 职业图标
		if(null != m_oProfessionIcon) { m_oProfessionIcon.spriteName = PlayerData.careerIconName[(int)pd.iCareer]; }
		// 职业名称
		if(null != m_oProfessionName) { m_oProfessionName.text = LanguageRead.TextById(PlayerData.careerName[(int)pd.iCareer]); }
		// 评分文本
		if(null != m_oGradeName) { m_oGradeName.text = LanguageRead.TextById("Basic_202"); }
		// 评分数值
		if(null != m_oGradeValue) { m_oGradeValue.text = role.iBtScore.ToString(); }
	}
	
	/// <summary>
	/// Icon, level, name and career come from the global player data; only the score comes from the
	/// passed RoleData. The method does nothing if either one is null.
	/// </summary>
	public void ShowRoleInfo(RoleData roleData)
	{
		PlayerData pd = Singleton<GameData>.Instance.playerData;
		if(null == pd || null == roleData) {
			return;
		}
		ShowInfo(pd.strIcon,
			pd.iLv,
			pd.strRoleName,
			PlayerData.careerIconName[(int)pd.iCareer],
			LanguageRead.TextById(PlayerData.careerName[(int)pd.iCareer]),
			roleData.iBtScore);
	}
	
	/// <summary>
	/// Shows a mercenary's avatar, name and career, but the level shown is the player's own level.
	/// </summary>
	public void ShowMercenaryInfo(MercenaryInfo mercenaryInfo)
	{
		PlayerData pd = Singleton<GameData>.Instance.playerData;
		if(null == pd || null == mercenaryInfo) {
			return;
		}
		// The avatar sprite name comes from the model config entry keyed by the mercenary's model
		// ID.
		R2CfgModel avatarModel = DictionaryExtend.Get<int, R2CfgModel>(R2ConfigBase<int, R2CfgModel>.dataMap, mercenaryInfo.mercBase.modelID);
		ShowInfo(avatarModel.avatar,
			pd.iLv,
			LanguageRead.TextById(mercenaryInfo.mercBase.lanNameID),
			PlayerData.careerIconName[mercenaryInfo.mercBase.career],
			LanguageRead.TextById(PlayerData.careerName[mercenaryInfo.mercBase.career]),
			mercenaryInfo.OwnMercanry.mercenarySlotInfo.btScore);
	}
	
	/// <summary>
	/// Each widget is null-checked, so a prefab may leave any of them unassigned. The level line is
	/// the localized level prefix followed by the number.
	/// </summary>
	void ShowInfo(string iconName,
		int level,
		string roleName,
		string careerIcon,
		string careerName,
		int btScore
		)
	{
		// 界面名称
		if(null != m_OUIName) { m_OUIName.text = LanguageRead.TextById("Basic_220"); }
		// 头像图标
		if(null != m_oIcon) { m_oIcon.spriteName = iconName; }
		// 角色等级
		if(null != m_oRoleLv) { m_oRoleLv.text = LanguageRead.TextById("Basic_302") + level.ToString(); }
		// 角色名称
		if(null != m_oRoleName) { m_oRoleName.text = roleName; }
		// 职业图标
		if(null != m_oProfessionIcon) { m_oProfessionIcon.spriteName = careerIcon; }
		// 职业名称
		if(null != m_oProfessionName) { m_oProfessionName.text = careerName; }
		// 评分文本
		if(null != m_oGradeName) { m_oGradeName.text = LanguageRead.TextById("Basic_202"); }
		// 评分数值
		if(null != m_oGradeValue) { m_oGradeValue.text = btScore.ToString(); }
	}
}
