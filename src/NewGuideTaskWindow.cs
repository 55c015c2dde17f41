/*
 * Draws the floating guide-task button. It restores and saves the button position through shared
 * task data, and shows a reward marker. Clicking the button opens GuideTaskWindow. ShowAnimation
 * plays a short pop: the button fades in at 0.8 scale, grows to 1.1, holds, and then settles back
 * to normal size.
 */
using System.Linq;
using OBRANOR;
using UnityEngine;
using Assets.Scripts.R2Core;
using System;

public class NewGuideTaskWindow : WindowBase
{
    #region 基本功能相关

    private Vector2 _vec3TargetScreenSpace;
    private Vector2 _vec3TargetWorldSpace;
    private Transform _transform;
    private Vector2 _vec3MouseScreenSpace;
    private Vector2 _vec3Offset;

    void Awake()
    {
        GameObject widget = transform.Find("NewGuideTaskBtn").gameObject;
        _transform = widget.transform;
        // The position lives in task data, so it survives when this window is destroyed and
        // rebuilt. UpdatePos writes it back.
        _transform.localPosition = Singleton<GameData>.Instance.taskData.guideBtnPos;

        UpdateReward();
    }

    public void UpdatePos()
    {
        Singleton<GameData>.Instance.taskData.guideBtnPos = _transform.localPosition;
    }

    public void ShowAnimation()
    {
        if (_transform != null)
        {
            // Old tweens are removed immediately so that repeated calls don't pile up competing
            // tweens on the button.
            var tweenAlphaComs = _transform.gameObject.GetComponents<TweenAlpha>();
            for (int i = 0; i < tweenAlphaComs.Count(); i++)
            {
                DestroyImmediate(tweenAlphaComs[i]);
            }
            var tweenScaleComs = _transform.gameObject.GetComponents<TweenScale>();
            for (int i = 0; i < tweenScaleComs.Count(); i++)
            {
                DestroyImmediate(tweenScaleComs[i]);
            }
            // Timeline: alpha goes from 0 to 1 over 0–0.1 s, scale goes from 0.8 to 1.1 over
            // 0.1–0.2 s, it holds at 1.1 until 0.3 s, and scale goes from 1.1 to 1 by 0.4 s.
            OnShowReduceAnimation();
            OnShowEnlage();
            OnShoEndAnimation();
        }
    }

    public void UpdateReward()
    {
        // The "Choosed" child is shown only while a guide-task reward is waiting.
        U3DUtils.SetActive(_transform, "Choosed", Singleton<GameData>.Instance.taskData.bGuideTaskHasReward);
    }

    void OnShowReduceAnimation()
    {
        if (_transform != null)
        {
            TweenAlpha ta = _transform.gameObject.AddComponent<TweenAlpha>();
            ta.from = 0.0f;
            ta.to = 1.0f;
            ta.duration = 0.1f;
            // The scale is set directly here, so the button starts small before the enlarge
            // tween's delay has passed.
            _transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
    }

    void OnShowEnlage()
    {
        if (_transform != null)
        {
            TweenScale ts = _transform.gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(0.8f, 0.8f, 1);
            ts.to = new Vector3(1.1f, 1.1f, 1);
            ts.duration = 0.1f;
            ts.delay = 0.1f;
        }
    }

    void OnShoEndAnimation()
    {
        if (_transform != null)
        {
            TweenScale ts = _transform.gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(1.1f, 1.1f, 1);
            ts.to = new Vector3(1, 1, 1);
            ts.duration = 0.1f;
            ts.delay = 0.3f;
        }
    }

    #endregion 基本功能相关

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string Name = go.name;
        switch (Name)
        {
            case "NewGuideTaskBtn":
                UIManager.Instance.openWindow<GuideTaskWindow>();
                break;
        }
    }
}
