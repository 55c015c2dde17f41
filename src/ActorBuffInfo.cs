/*
 * Shows the buffs on up to three actors of one battle side. ShowTeam fills m_showActors from the
 * side's actor list, then UpdateAvatars sets the portraits. ShowRole1, ShowRole2 and ShowRole3
 * each pass one actor to ShowBuff. ShowBuff fills a pool of row objects from that actor's buffs,
 * reusing rows it has already made. The pool starts with the BuffItem template, which Awake hides.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using Assets.Scripts.R2Core;
using UnityEngine;

public class ActorBuffInfo : WindowBase
{
    public UISprite[] Avatars;
    public UIGrid Grids;
    public GameObject BuffItem;
    public GameObject NoneBuffHint;

    List<XActor> m_showActors = new List<XActor>();
    List<GameObject> m_buffItems = new List<GameObject>();

    /// <summary>
    /// One flag per ShowRoleN method: each method ignores its first call, clearing its flag, and
    /// acts on every later call.
    /// </summary>
    bool[] m_marks = { true, true, true, };

    private void Awake()
    {
        BuffItem.SetActive(false);
        // The hidden template itself is pool slot 0, so the first buff row reuses it rather than
        // cloning.
        m_buffItems.Add(BuffItem);
    }

    public void ShowTeam(byte team)
    {
        Dictionary<int, XActor> _actors;
        // Team 1 reads TeamList; any other value reads EnermyList.
        if (team == 1)
        {
            _actors = BattleLogic.Instance.SceneMgr.TeamList;
        }
        else
        {
            _actors = BattleLogic.Instance.SceneMgr.EnermyList;
        }

        m_showActors.Clear();
        // Keys 1 to 3 are read in order and missing keys are skipped, so the list is packed. With
        // keys 1 and 3 only, slot 1 shows actor 3.
        for (int i = 1; i <= 3; i++)
        {
            if (_actors.ContainsKey(i))
            {
                m_showActors.Add(_actors[i]);
            }
        }

        UpdateAvatars();
        // ShowRole1 ignores its first call (m_marks), so the first ShowTeam fills avatars but no
        // buff rows.
        ShowRole1();
    }

    private void UpdateAvatars()
    {
        for (int i = 0; i < Avatars.Length; i++)
        {
            if (i < m_showActors.Count)
            {
                Avatars[i].spriteName = m_showActors[i].Model.avatar;
                // Actors at 0 HP or below get a grey portrait; slots past the actor count get an
                // empty sprite name.
                if (m_showActors[i].Hp > 0)
                {
                    U3DUtils.ChangeSpriteGrey(Avatars[i], false);
                }
                else
                {
                    U3DUtils.ChangeSpriteGrey(Avatars[i], true);
                }
            }
            else
            {
                Avatars[i].spriteName = string.Empty;
            }
        }
    }

    public void ShowRole1()
    {
        if (m_marks[0])
        {
            m_marks[0] = false;
            return;
        }

        if (m_showActors.Count > 0)
        {
            ShowBuff(m_showActors[0]);
        }
    }

    public void ShowRole2()
    {
        if (m_marks[1])
        {
            m_marks[1] = false;
            return;
        }

        if (m_showActors.Count > 1)
        {
            ShowBuff(m_showActors[1]);
        }
    }

    public void ShowRole3()
    {
        if (m_marks[2])
        {
            m_marks[2] = false;
            return;
        }

        if (m_showActors.Count > 2)
        {
            ShowBuff(m_showActors[2]);
        }
    }

    private void ShowBuff(XActor actor)
    {
        NoneBuffHint.SetActive(actor.m_buffDic.Count == 0);

        int index = 0;
        foreach (XActor.buffdata buff in actor.m_buffDic.Values)
        {
            var buffConfig = R2ConfigBase<int, R2CfgBuff>.dataMap.Get(buff.buffId);
            GameObject go;
            if (index < m_buffItems.Count)
            {
                // A pooled row is switched back on; rows left over from a longer earlier list are
                // hidden after the loop.
                go = m_buffItems[index++];
                go.SetActive(true);
            }
            else
            {
                go = (GameObject)GameObject.Instantiate(BuffItem);
                // The clone goes under the template's parent at unit scale, so it joins the same
                // grid.
                go.transform.parent = BuffItem.transform.parent;
                go.transform.localScale = Vector3.one;
                m_buffItems.Add(go);
                index++;
            }

            var item = go.GetComponent<ActorBuffInfoItem>();
            item.BuffIcon.spriteName = buffConfig.buffIcon;
            item.BuffName.text = LanguageRead.TextById(buffConfig.lanNameID);
            item.BuffDescription.text = LanguageRead.TextById(buffConfig.buffDescID);

            // Turns left are the buff's end round minus the current round, floored at zero: round
            // 5 at round 3 gives 2, at round 7 gives 0.
            int leftTurns = buff.round - BSFightRound.CurrentRound;
            if (leftTurns < 0)
            {
                leftTurns = 0;
            }
            item.LeftTurns.text = LanguageRead.OnlyTextById("buffui1001", leftTurns);
        }

        for (int i = index; i < m_buffItems.Count; i++)
        {
            m_buffItems[i].SetActive(false);
        }

        Grids.enabled = true;
    }
}
