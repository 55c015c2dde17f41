/*
 * Runs one battle actor. It sets the actor up as a player, mercenary or monster from config tables
 * or a server entity, loads its Spine skeleton and, for players, wing and suit-glow skeletons
 * asynchronously, and keeps HP/MP in step with a pooled bar. Buffs live in a dictionary keyed by
 * buff id, and each entry keeps the effect handles it started so they can be stopped when the buff
 * is removed or expires. Floating skill names and damage numbers are queued and released by Update
 * at most one per 0.3 battle-speed-scaled seconds, with skill names first. Awake must run before
 * any setter, because every member uses the transforms and components it caches.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using OBRANOR.Config;
using System.Collections.Generic;
using LanveTo;

public enum ActorType
{
	Player,
	Mercenary,
	Monster,
	/// <summary>
	/// Hero and HERO have the same value as Player, so comparisons and switches treat all three as
	/// one.
	/// </summary>
	Hero = Player, HERO = Player,
}

public class XActor : MonoBehaviour
{
	/// <summary>
	/// A pending floating damage number, shown in queue order by Update.
	/// </summary>
	private class HurtNumData
	{
		public HurtType type;
		public int value;
	}

	private class SkillName
	{
		public string sname;
	}

	/// <summary>
	/// round is the last fight round the buff stays active, and effectId holds the handles
	/// PlayEffect returned so DelBuff can stop them.
	/// </summary>
	public class buffdata
	{
		public int round;
		public int buffId;
		public List<int> effectId = new List<int>();
	}

	public const float DEFAULT_SIZE = 0.58f;
	public const float PLAYER_SIZE = 0.26f;
	/// <summary>
	/// Shared gap between two floating texts, counted in seconds scaled by battle speed.
	/// </summary>
	private const float hurt_num_delay = 0.3f;
	private Transform m_animationTransform;
	private float m_animationScale;
	private bool m_flipX;
	public Vector3 StandardPosition;

	private Transform m_actorTransform;
	/// <summary>
	/// Kept even while no skeleton is loaded, so the LoadAnimation callback can replay it once the
	/// asset arrives.
	/// </summary>
	private string _curAct= "idle";
	private SkeletonAnimation m_actorAnimation;
	private SkeletonAnimation m_wingAnimation;
	private BoneFollower m_skeletonUtilityRoot2BoneFollower;
	private GameObject m_regenMark;
	
	public HpMpBar HpMpBar;
	public XActorAttachment Shadow;
	private XEffectContainer m_effectContainer;

	private TweenRotation m_tweenRotation;
	private TweenPosition m_tweenPosition;
	private XActorParabola m_replaceTween;
	private AudioSource m_audioSource;
	public ActorType actorType = ActorType.Player;
	private bool m_bBoss = false;

	public object datasource = null;

	public int m_wingLv = 0;
	public int m_suitMax = 0;
	public int m_regenLv = 0;

	public Dictionary<int, buffdata> m_buffDic = new Dictionary<int, buffdata>();
	/// <summary>
	/// Half-alpha tint used while buff 1110 is active; normalColor restores it.
	/// </summary>
	Color hideColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	Color normalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public bool ShowHurtEffect
    {
        get;
        set;
    }

	public float AnimationScale
	{
		get
		{
			return m_animationScale;
		}
		set
		{
			m_animationScale = value;
			// Writes through to the Animation child's uniform scale, and bone positions below are
			// multiplied by it as well.
			m_animationTransform.localScale = Vector3.one * value;
		}
	}

	public bool FlipX
	{
		get
		{
			return m_flipX;
		}
		set
		{
			m_flipX = value;
			// Mirrors the whole actor, attachments included, with a negative x scale; ColorName
			// and GetBonePositionWithFlipX also depend on this flag.
			if(value)
			{
				m_actorTransform.localScale = new Vector3(-1,1,1);
			}
			else
			{
				m_actorTransform.localScale = Vector3.one;
			}
		}
	}

	public Transform ActorTransform
	{
		get
		{
			return m_actorTransform;
		}
	}

	public SkeletonAnimation Animation
	{
		get
		{
			return m_actorAnimation;
		}
	}

	public XEffectContainer EffectContainer
	{
		get
		{
			return m_effectContainer;
		}
	}

	public void PlayAudio(string name)
	{
		// Returns silently when audio is muted, the battle window is missing or inactive, or the
		// name is empty.
		if(AudioManager.Instance.AudioMute)
			return;
		
		BattleWindow win = UIManager.Instance.getWindow<BattleWindow>();
		if(win == null || win.gameObject.activeInHierarchy == false)
			return;

		if(string.IsNullOrEmpty(name))
			return;

		// The AudioSource is added on the first playable sound and reused afterwards.
		if(m_audioSource == null)
		{
			m_audioSource = this.gameObject.AddComponent<AudioSource>();
			m_audioSource.playOnAwake = false;
		}

		// Loading is asynchronous, so the clip plays when the callback fires, and a null clip is
		// ignored.
		AssetCacheMgr.Instance.LoadResource("audio/" + name+".ogg", (AudioClip clip) =>
		{
			if(clip != null)
				m_audioSource.PlayOneShot(clip);
		});
	}

	void Awake()
	{
		m_actorTransform = transform;
		m_tweenRotation = this.GetComponentInChildren<TweenRotation>();
		m_replaceTween = this.GetComponent<XActorParabola>();
		m_tweenPosition = m_actorTransform.GetComponent<TweenPosition>();
		// Registered once here, so every finish of the position tween recycles and hides this
		// actor.
		m_tweenPosition.AddOnFinished(FlyingEnds);
		m_animationTransform = m_tweenRotation.transform.FindChild("Animation");
		m_actorAnimation = m_animationTransform.GetComponent<SkeletonAnimation>();
		m_actorAnimation.loop=true;

		m_wingAnimation = m_animationTransform.FindChild("SkeletonUtility-Root/root/WingAnimation").GetComponent<SkeletonAnimation>();
		m_skeletonUtilityRoot2BoneFollower = m_animationTransform.FindChild("SkeletonUtility-Root2").GetComponent<BoneFollower>();

		m_regenMark = transform.FindChild("RegenMark").gameObject;

		m_effectContainer = new XEffectContainer(this);
	}

	private void FlyingEnds()
	{
		// Clears the pivot offsets and rotation that DieWithFlying set, so an actor taken back
		// from the pool starts unshifted.
		m_tweenRotation.transform.localPosition = Vector3.zero;
		m_tweenRotation.transform.localEulerAngles = Vector3.zero;
		m_animationTransform.localPosition = Vector3.zero;
		m_tweenRotation.enabled = false;
		m_tweenPosition.enabled = false;
		GameObjectPool.Instance.RecycleGameObjectByName("Actor", gameObject);
		Hide();
	}

	public void ShowReplaceEffect()
	{
        // Forces the parabola's x offset positive when flipped and negative otherwise; for
        // example, -40 becomes 40 for a flipped actor and stays -40 for an unflipped one.
        if (m_flipX)
		{
            if (m_replaceTween.OffsetX1 < 0)
       		{
       			m_replaceTween.OffsetX1 = -m_replaceTween.OffsetX1;
       		}
		}
		else
		{
            if (m_replaceTween.OffsetX1 > 0)
			{
				m_replaceTween.OffsetX1 = -m_replaceTween.OffsetX1;
			}
		}
		m_replaceTween.enabled = true;
		// Clears all effects and forgets buffs, so nothing carries over to the replacement.
		m_effectContainer.RemoveAllEffects();
		m_buffDic.Clear();
	}

	public void DieWithFlying(bool showEffect = true)
	{
		if(HpMpBar != null)
		{
			HpMpBar.gameObject.SetActive(false);
		}
		
		if(showEffect)
		{
			m_effectContainer.PlayEffect(90001, false, null);
		}

		// 受击位置.
		Vector3 bonePos = GetBonePosition("chesthit");
		// Shifting the animation by -bonePos and its parent by +bonePos keeps the sprite in place
		// while moving the rotation pivot to the hit bone.
		m_animationTransform.localPosition = -bonePos;

		m_tweenRotation.transform.localPosition = bonePos;
		// A higher battle speed shortens the flight; at speed 2 it lasts 0.5 s.
		m_tweenPosition.duration = 1.0f/BattleLogic.BattleSpeed;
		m_tweenPosition.from = m_actorTransform.localPosition;
		// Flies 600 units right; with int arguments Random.Range returns 0..299, so the y offset
		// runs from -150 to +149 plus the bone's y.
		m_tweenPosition.to = new Vector3(m_actorTransform.localPosition.x + 600, m_actorTransform.localPosition.y + Random.Range(0,300) - 150f + bonePos.y, m_actorTransform.localPosition.z);
		m_tweenPosition.enabled = true;
		// Restarts from the new from value so a pooled tween replays from the start.
		m_tweenPosition.ResetToBeginning();
		m_tweenRotation.enabled = true;
	}

	public void DieWithReward()
	{
		// 金币特效.
		BattleLogic.Instance.CopyABC(this.transform.localPosition);
		// Passes the current local position to BattleLogic, then hides at once without a death
		// animation.
		Hide();
	}

	public void Hide()
	{
		// Set while the bar still exists, so its HP percent drops to zero before it is
		// deactivated.
		Hp = 0;
		if(HpMpBar != null)
			HpMpBar.gameObject.SetActive(false);
		if(Shadow != null)
			Shadow.gameObject.SetActive(false);
		// Forcing idle before the skeleton is cleared leaves _curAct as idle for the next
		// LoadAnimation.
		SetAction("idle", true, true);
		m_actorAnimation.skeletonDataAsset = null;
		m_actorAnimation.Reset();
		gameObject.SetActive(false);
		m_effectContainer.RemoveAllEffects();
		m_buffDic.Clear();
		// Pending damage numbers are dropped so they do not appear on a reused actor.
		m_hurtNumQueue.Clear();
		// Undoes the buff 1110 tint in case that buff was still active.
		Animation.mColor = normalColor;
	}

	public void HideModel()
	{
		m_actorAnimation.gameObject.SetActive(false);
	}

	public void TickAllBuff()
	{
		// Keys are copied first because DelBuff removes entries, and changing a Dictionary inside
		// its foreach throws.
		System.Collections.Generic.List<int> _listremove = new System.Collections.Generic.List<int>();
		foreach(System.Collections.Generic.KeyValuePair<int, buffdata> kvp in m_buffDic)
		{
			_listremove.Add(kvp.Key);
		}
		for(int i = 0 ; i < _listremove.Count ; i++)
		{
			int key = _listremove[i];
			// A buff stored with round 5 survives through round 5 and is removed once CurrentRound
			// reaches 6.
			if(m_buffDic[key].round + 1 <= BSFightRound.CurrentRound)
			{
				DelBuff(key);
			}
		}
	}

	public void AddBuff(int buffId, int round)
	{
		R2CfgBuff cfgBuff = OBRANOR.Config.R2ConfigBase<int, R2CfgBuff>.dataMap.Get (buffId);
		// Re-adding an active buff only refreshes its round; its effects are not started again, so
		// they never stack.
		if(m_buffDic.ContainsKey(buffId))
		{
			m_buffDic[buffId].round = round;
		}
		else
		{
			m_buffDic.Add(buffId, new buffdata(){round = round,buffId =buffId});
			if(cfgBuff.effect != null)
			{
				for(int i = 0 ; i < cfgBuff.effect.Count ; i++)
				{
					m_buffDic[buffId].effectId.Add(m_effectContainer.PlayEffect(cfgBuff.effect[i], true, null));
				}
			}
		}
		// Buff 1110 makes the skeleton half transparent until DelBuff removes it.
		if(cfgBuff != null && cfgBuff.buffId == 1110)
		{
			this.Animation.mColor = this.hideColor;
		}
	}

	/// <summary>
	/// Unknown ids do nothing; known ids stop every effect they started before removal.
	/// </summary>
	public void DelBuff(int buffId)
	{
		if(m_buffDic.ContainsKey(buffId))
		{
			for(int i = 0 ; i < m_buffDic[buffId].effectId.Count ; i++)
			{
				m_effectContainer.StopEffect(m_buffDic[buffId].effectId[i]);
			}
			m_buffDic.Remove(buffId);

			R2CfgBuff cfgBuff = OBRANOR.Config.R2ConfigBase<int, R2CfgBuff>.dataMap.Get (buffId);
			if(cfgBuff != null && cfgBuff.buffId == 1110)
			{
				this.Animation.mColor = this.normalColor;
			}
		}
	}

	public void SetMonster(int monsterId, bool autoFight)
	{
		actorType = ActorType.Monster;
		R2CfgMonster goldSrcCfg = OBRANOR.Config.R2ConfigBase<int, R2CfgMonster>.dataMap.Get(monsterId);
		datasource = goldSrcCfg;
		// An auto-fight monster is never a boss; otherwise any nonzero mType marks a boss.
		m_bBoss = autoFight ? false : goldSrcCfg.mType != 0? true: false;

        lanNameID = goldSrcCfg.lanNameID;
        // The Name setter also renames the GameObject, and the getter translates lanNameID again
        // on each read.
        Name = LanguageRead.TextById(goldSrcCfg.lanNameID, new object[0]);

		Model = OBRANOR.Config.R2ConfigBase<int, R2CfgModel>.dataMap.Get(goldSrcCfg.modelID);
		// A boss draws at scale 1 and others at 0.58; the boss flag also picks the boss bar in
		// ResetAttachment.
		AnimationScale = m_bBoss ? 1 : DEFAULT_SIZE;
		LoadAnimation(Model.animation);
	}

	public int MercenaryId
	{
		// Write-only: assigning an id fully sets the actor up as a mercenary from config and
		// starts loading its model.
		set
		{
			actorType = ActorType.Mercenary;
			R2CfgMercenary goldSrcCfg = OBRANOR.Config.R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(value);
			datasource = goldSrcCfg;
			m_bBoss = false;

            lanNameID = goldSrcCfg.lanNameID;
            Name = LanguageRead.TextById(goldSrcCfg.lanNameID, new object[0]);

			Model = OBRANOR.Config.R2ConfigBase<int, R2CfgModel>.dataMap.Get(goldSrcCfg.modelID);
			AnimationScale = DEFAULT_SIZE;
			LoadAnimation(Model.animation);
		}
	}

	public void SetPlayer(int career, int sex, string name, int wingLv, int suitMax, int regenLv)
	{
		// These levels must be stored before LoadAnimation, which reads them to choose wings, suit
		// glow and the regen mark.
		m_wingLv = wingLv;
		m_suitMax = suitMax;
		m_regenLv = regenLv;
		actorType = ActorType.Player;
		R2CfgHero heroCfg = OBRANOR.Config.R2ConfigBase<int, R2CfgHero>.dataMap.Get(career);
		datasource = heroCfg;
		m_bBoss = false;
        // The "NULL" marker makes Name return the given player name instead of a lookup.
        lanNameID = "NULL";
        Name = name;
		// sex is used as an index into the hero's model id list.
		Model = OBRANOR.Config.R2ConfigBase<int, R2CfgModel>.dataMap.Get(heroCfg.modelID[sex]);
		AnimationScale = DEFAULT_SIZE;
		LoadAnimation(Model.animation);
	}

	public void ResetByServerEntity(INFO_ENTITY entity)
	{
		// oType 1 is player, 2 monster and 3 mercenary; any other value skips setup but still
		// resets HP and MP.
		switch(entity.oType)
		{
		case 1:
			SetPlayer(entity.career, entity.sex, entity.name, entity.wingLv, entity.suitMax, entity.regenerateLv);
			break;
		case 3:
			MercenaryId = entity.objId;
			break;
		case 2:
			SetMonster(entity.objId, false);
			break;
		}
		// The MaxHp and MaxMp setters also fill current HP and MP, so the actor starts full.
		MaxHp = entity.hp;
		MaxMp = entity.mp;
	}

    public bool CheckHasAnimation(string _skill)
    {
        // Returns false until a skeleton asset is loaded; after that it scans the animation names
        // one by one.
        if (m_actorAnimation.skeletonDataAsset == null)
        {
            return false;
        }
        
        Spine.ExposedList<Spine.Animation> aniList = m_actorAnimation.skeletonDataAsset.GetSkeletonData(true).Animations;
        for (int i = 0; i < aniList.Count; i++)
        {
            if (aniList.Items[i].name == _skill)
            {
                return true;
            }
        }
        return false;
    }

	//切换动画spine该函数慎用
	public void SetAction(string newAct, bool loop = false, bool force = false)
	{
		if(m_actorAnimation.skeletonDataAsset != null)
		{
			// Repeating the current action does nothing unless forced.
			if(newAct == _curAct)
			{
				if(force == true)
				{
					m_actorAnimation.loop = loop;
					// Clearing the name first makes the next assignment a change, so the same
					// animation restarts.
					m_actorAnimation.AnimationName = string.Empty;
					m_actorAnimation.AnimationName = newAct;
					// The wing skeleton follows the body's action only for players with a wing
					// level above zero.
					if(actorType == ActorType.Player && m_wingLv > 0)
					{
						m_wingAnimation.loop = loop;
						m_wingAnimation.AnimationName = newAct;
						m_wingAnimation.Reset();
					}
				}
			}
			else
			{
                _curAct = newAct;
                m_actorAnimation.loop = loop;
                m_actorAnimation.AnimationName = newAct;
                if (actorType == ActorType.Player && m_wingLv > 0)
                {
                    m_wingAnimation.loop = loop;                    
                    m_wingAnimation.AnimationName = newAct;
                    m_wingAnimation.Reset();
                }
            }
		}
		else
		{
			// With no skeleton yet, only the action and loop flag are stored; the load callback
			// plays them later.
			m_actorAnimation.loop = loop;
			_curAct = newAct;
		}
	}

	public void LoadAnimation(string name)
	{
		m_actorAnimation.gameObject.SetActive(true);
		
		// When the asset arrives, the stored action is replayed with its stored loop flag, and the
		// bar and shadow are rebuilt.
		AssetCacheMgr.Instance.LoadResource("Spine/"+name+"/"+name+"_SkeletonData.asset",(SkeletonDataAsset asset) =>
		{
			m_animationTransform.name = name;
			m_actorAnimation.skeletonDataAsset = asset;
			m_actorAnimation.Reset();
			// ActComplete sends finished non-looping actions back to idle.
			m_actorAnimation.state.Complete += ActComplete;
			SetAction(_curAct, m_actorAnimation.loop, true);
			ResetAttachment();
		});

		if(actorType == ActorType.Player)
		{
			if(m_wingLv > 0)
			{
				m_wingAnimation.gameObject.SetActive(true);
				List<string> listWingModel = Model.wingModel;
				// Every ten wing levels picks the next wing model, up to index 2: level 5 gives 0,
				// 15 gives 1, 37 gives 3 and is capped to 2.
				int index = m_wingLv / 10;
				if (index > 2)
				{
					index = 2;
				}
				string path = listWingModel[index];

				AssetCacheMgr.Instance.LoadResource("Spine/" + path + "/" + path + "_SkeletonData.asset", (SkeletonDataAsset skeletonDataAsset2) =>
				{
                 
                    m_wingAnimation.transform.localScale = Vector3.one / 2.222222f;
					m_wingAnimation.skeletonDataAsset = skeletonDataAsset2;
					m_wingAnimation.Reset();
				});
			}
			else
			{
				m_wingAnimation.gameObject.SetActive(false);
			}
		}
		else
		{
			m_wingAnimation.gameObject.SetActive(false);
		}

        if (actorType == ActorType.Player)
        {
            // The glow shows only for an even suit count from 2 to 10.
            if (m_suitMax == 2 || m_suitMax == 4 || m_suitMax == 6 || m_suitMax == 8 || m_suitMax == 10)
            {
                m_skeletonUtilityRoot2BoneFollower.gameObject.SetActive(true);
                m_skeletonUtilityRoot2BoneFollower.boneName = "guadianbeiguang01";

                AssetCacheMgr.Instance.LoadResource("FX/guadianbeiguang01/guadianbeiguang01_SkeletonData.asset", (SkeletonDataAsset skeletonDataAsset3) =>
                {
                    SkeletonAnimation glowAnimaton = m_skeletonUtilityRoot2BoneFollower.transform.FindChild("GuangAnimation").GetComponent<SkeletonAnimation>();
                    glowAnimaton.transform.localScale = Vector3.one / 2.222222f;
                    glowAnimaton.skeletonDataAsset = skeletonDataAsset3;
                    // The glow animation name is the suit count halved and capped at 4: 6 gives
                    // "3", 10 gives "5" and is capped to "4".
                    int index = m_suitMax / 2;
                    if (index > 4)
                    {
                        index = 4;
                    }
                    string ani = index.ToString();
                    if (glowAnimaton != null && glowAnimaton.AnimationName != null)
                    {
                        glowAnimaton.AnimationName = ani;
                    }
                    glowAnimaton.Reset();
                });
                m_skeletonUtilityRoot2BoneFollower.Reset();
            }
            else
            {
                m_skeletonUtilityRoot2BoneFollower.gameObject.SetActive(false);
            }
        }
        else
        {
            m_skeletonUtilityRoot2BoneFollower.gameObject.SetActive(false);
            // Non-players get the follower moved back to the root bone.
            m_skeletonUtilityRoot2BoneFollower.boneName = "root";
            m_skeletonUtilityRoot2BoneFollower.Reset();
        }

        if (actorType == ActorType.Player)
        {
            m_regenMark.SetActive(m_regenLv > 0);
        }
        else
		{
			m_regenMark.SetActive(false);
		}
	}

	#region attachment
	/// <summary>
	/// Runs from the skeleton load callback, because the bar and shadow follow bones such as
	/// overheadhit and root.
	/// </summary>
	private void ResetAttachment()
	{
		if(HpMpBar != null)
		{
			// The old bar goes back to the pool and is unlinked, so the choice between boss and
			// normal bar is made again on every load.
			GameObjectPool.Instance.RecycleGameObject(HpMpBar.gameObject);
			HpMpBar.Actor = null;
			HpMpBar = null;
		}
		string name;
		if(m_bBoss)
			name = "Boss_Hp_Mp_Bar";
		else
			name = "Hp_Mp_Bar";

		GameObject go = GameObjectPool.Instance.GetOrCreateGameObject(name);
		go.name = name;
		HpMpBar = go.GetComponent<HpMpBar>();
		// Attachment settings are applied only when the pooled object has no HpMpBar; a reused bar
		// keeps its earlier settings.
		if(HpMpBar == null)
		{
			HpMpBar = go.AddComponent<HpMpBar>();
			HpMpBar.Attachment = "overheadhit";
			HpMpBar.UseScale = true;
		}
		HpMpBar.Actor = this;
		HpMpBar.Reset();
			
		// The shadow is created once per actor and only reset on later loads.
		if(Shadow == null)
		{
			Shadow = GameObjectPool.Instance.GetOrCreateGameObject("Shadow").AddComponent<XActorAttachment>();
			Shadow.Actor = this;
			Shadow.Attachment = "root";
			Shadow.UseScale = true;
		}
		Shadow.Reset();
			
		// Pushes the current HP and MP into the new bar.
		updateHp();
		updateMp();
	}
	#endregion

	public Vector3 GetBonePosition(string boneName)
	{
		if(m_actorAnimation.skeleton == null)
			return Vector3.zero;
		
		Spine.Bone bone =m_actorAnimation.skeleton.FindBone(boneName);
		if(bone == null)
			return Vector3.zero;
		
		// Multiplies the scales of the bone and all its ancestors, then applies them to the bone's
		// local x and y; a bone at (10,20) under a parent scaled 2, with AnimationScale 0.58,
		// gives (11.6, 23.2).
		float scaleX=1;
		float scaleY=1;
		Spine.Bone parent=bone;
		while(parent!=null)
		{
			scaleX *= parent.scaleX;
			scaleY *= parent.scaleY;
			parent=parent.parent;
		}		
		return new Vector3(bone.X*scaleX,bone.Y*scaleY,0) * AnimationScale;
	}

	public Vector3 GetBonePositionWithFlipX(string boneName)
	{
		if(m_actorAnimation.skeleton == null)
			return Vector3.zero;
		
		Spine.Bone bone =m_actorAnimation.skeleton.FindBone(boneName);
		if(bone == null)
			return Vector3.zero;
		
		float scaleX=1;
		float scaleY=1;
		Spine.Bone parent=bone;
		while(parent!=null)
		{
			// Each flipped ancestor negates its axis, and x is also multiplied by the actor's x
			// scale, which is -1 when FlipX is set.
			scaleX *= parent.scaleX * (parent.flipX ? -1 : 1);
			scaleY *= parent.scaleY * (parent.flipY ? -1 : 1);
			parent=parent.parent;
		}
		return new Vector3(bone.x*scaleX*m_actorTransform.localScale.x,bone.y*scaleY,0) * AnimationScale;
	}
	
	void ActComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// Non-looping actions other than die fall back to looping idle when they finish.
		if(!m_actorAnimation.loop && _curAct != "die")
		{
			SetAction("idle", true);	
		}
	}

    /// <summary>
    /// The string "NULL" marks no translation id, so Name uses m_name instead.
    /// </summary>
    string m_lanNameID = "NULL";
    string lanNameID
    {
        get
        {
            return m_lanNameID;
        }
        set
        {
            m_lanNameID = value;
        }
    }
    string m_name;
	public string Name
	{
		get
        {

            if (lanNameID != "NULL")
            {
                return LanguageRead.TextById(lanNameID, new object[0]);
            }
            else
            {
                return m_name;
            }
		}
		set
		{
			m_name = value;
			m_actorTransform.name = value;
		}
	}

	public string ColorName
	{
		get
		{
            // The name is colored by side: unflipped actors get the positive color and flipped
            // ones red.
            if (m_flipX == false)
            {
                return ColorUtil.SetTextColor(Name, R2Color.COLOR_POSTIVE);
            }
            else
            {
                return ColorUtil.SetTextColor(Name, R2Color.COLOR_PROGRESS_RED);
            }
        }
	}

	public R2CfgModel Model
	{
		get;
		set;
	}

	private int m_maxHp;
	public int MaxHp
	{
		get
		{
			return m_maxHp;
		}
		set
		{
			// Setting the maximum also refills current HP.
			m_maxHp = value;
			m_hp = value;
			updateHp();
		}
	}

	private int m_hp;
	public int Hp
	{
		get
		{
			return m_hp;
		}
		set
		{
			// Only the upper bound is clamped; values below zero are stored as given.
			if(value > m_maxHp)
				m_hp = m_maxHp;
			else
				m_hp = value;
			updateHp();
		}
	}

	private void updateHp()
	{
		if(HpMpBar != null)
		{
			// 1f forces float division, so 30/120 gives 0.25; a zero maximum shows empty instead
			// of dividing by zero.
			if(m_maxHp > 0)
				HpMpBar.HpPercent = 1f * m_hp / m_maxHp;
			else
				HpMpBar.HpPercent = 0;
		}
	}

	private int m_maxMp;
	public int MaxMp
	{
		get
		{
			return m_maxMp;
		}
		set
		{
			m_maxMp = value;
			// Setting the maximum also refills current MP.
			m_mp = value;
			updateMp();
		}
	}
	private int m_mp;
	public int Mp
	{
		get
		{
			return m_mp;
		}
		set
		{
			// Only the upper bound is clamped.
			if(value > m_maxMp)
				m_mp = m_maxMp;
			else
				m_mp = value;
			updateMp();
		}
	}

	private void updateMp()
	{
		if(HpMpBar != null)
		{
			if(m_maxMp > 0)
				HpMpBar.MpPercent = 1f * m_mp / m_maxMp;
			else
				HpMpBar.MpPercent = 0;
		}
	}
	
	
	/// <summary>
	/// One cooldown shared by the skill-name and damage-number queues, so they never show at the
	/// same moment.
	/// </summary>
	private float m_hurtNumTimer;

	Queue<HurtNumData>  m_hurtNumQueue = new Queue<HurtNumData>();
	Queue<SkillName> m_skillNameQueue = new Queue<SkillName>();

	/// <summary>
	/// Damage numbers queue without limit and appear one per cooldown.
	/// </summary>
	public void AddHurtNum(HurtType type, int value)
	{
		m_hurtNumQueue.Enqueue(new HurtNumData() {type = type , value = value });
	}

	//队列中有技能名字 0.3s 现实
	public void AddSkillName( string skillname )
	{
		// At most one skill name waits at a time, and the lock rejects new names until Update's
		// two-second cycle next clears it, anywhere from 0 to 2 s later.
		if(m_skillNameQueue.Count > 0)
			return;

		if (isSkillQueueLock)
			return;
			
		isSkillQueueLock = true;
		m_skillNameQueue.Enqueue( new SkillName (){ sname = skillname});
	}
    
    public bool isSkillQueueLock = false;
    private float skillqueue_lock = 2f;
    

	void Update()
	{
		// Both timers run on battle-speed-scaled time.
		m_hurtNumTimer -= Time.deltaTime * BattleLogic.BattleSpeed;

        skillqueue_lock -= Time.deltaTime * BattleLogic.BattleSpeed;
        if (skillqueue_lock <= 0)
        {
            skillqueue_lock = 2f;
            this.isSkillQueueLock = false;
        }

		// A waiting skill name goes first; damage numbers are held until the skill-name queue is
		// empty.
		if(m_skillNameQueue.Count > 0)
		{
			if(m_hurtNumTimer < 0)
			{
				m_hurtNumTimer = hurt_num_delay;
				SkillName data = m_skillNameQueue.Dequeue();
				SkillNameTips tips = GameObjectPool.Instance.GetOrCreateGameObject("SkillNameTips").GetComponent<SkillNameTips>();
				tips.gameObject.transform.position = this.transform.position;
				tips.ShowSkillName(data.sname);
				// The tip returns itself to the pool when its display finishes.
				tips.showcomplete = delegate () {
					GameObjectPool.Instance.RecycleGameObjectByName("SkillNameTips", tips.gameObject);
				};
			}
		}
		else
		{
			if(m_hurtNumQueue.Count > 0 && m_hurtNumTimer <0)
			{
				m_hurtNumTimer = hurt_num_delay;
				HurtNumData data = m_hurtNumQueue.Dequeue();
				HurtNumTips tips = GameObjectPool.Instance.GetOrCreateGameObject("HurtNumTips").GetComponent<HurtNumTips>();
				tips.callBack = onFinished;
				tips.ShowHurtNum(this, data.type, data.value);
			}
		}
	}

	private static void onFinished(GameObject obj)
	{
		// The callback is cleared before recycling so a reused tip does not call it again.
		obj.GetComponent<HurtNumTips>().callBack = null;
		GameObjectPool.Instance.RecycleGameObjectByName("HurtNumTips",obj);
	}
}
