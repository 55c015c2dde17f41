/*
 * Runs a three-slot carousel for choosing a career, with static references tracking the left,
 * centre and right instances. SetDefult assigns the slots and places each instance with
 * InitDefult. A click on a side character plays slide animations on all three, rotates the
 * references and then calls the shared Callback, which reads the new centre. Coroutines adjust
 * draw order and the highlight effect half a second after a slide starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharaccterChose : MonoBehaviour
{
    public enum ChaPos
    { 
         left,
         center,
         right
    }

    private Animation ani;

    public GameObject Eff;

    public GameObject ClickGo;

    public Action Callback;

    public ENUM_CAREER Career;

    UIPanel uipanel;

    public static CharaccterChose LeftCha;
    public static CharaccterChose CenterCha;
    public static CharaccterChose rightCha;

    void Awake ()
    {
        UIEventListener.Get(ClickGo).onClick = OnCharacterClick;
        ani = GetComponent<Animation>();
        uipanel = GetComponent<UIPanel>();

        // Each instance clears the static slots when it wakes, so SetDefult has to run after all
        // three have woken.
        LeftCha = null;
        CenterCha = null;
        rightCha = null;
    }    

    public static void SetDefult(CharaccterChose left, CharaccterChose center, CharaccterChose Right)
    {
        LeftCha = left;
        CenterCha = center;
        rightCha = Right;

        LeftCha.InitDefult(ChaPos.left);
        CenterCha.InitDefult(ChaPos.center);
        rightCha.InitDefult(ChaPos.right);
    }

    /// <summary>
    /// The centre slot is full size, opaque and shows the effect. Each side slot is half size, half
    /// transparent, 250 units out, with the effect off.
    /// </summary>
    public void InitDefult(ChaPos pos)
    {
        switch (pos)
        {
            case ChaPos.left:
                transform.localPosition = new Vector3(-250 ,250 ,0 );
                transform.localScale = new Vector3(0.5f, 0.5f, 1);
                uipanel.alpha =0.5f;
                Eff.SetActive(false);
                break;
            case ChaPos.center:
                transform.localPosition = new Vector3(0, 250, 0);
                transform.localScale = new Vector3(1, 1, 1);
                Eff.SetActive(true);
                uipanel.alpha = 1f;
                break;
            case ChaPos.right:
                transform.localPosition = new Vector3(250, 250, 0);
                transform.localScale = new Vector3(0.5f, 0.5f, 1);
                uipanel.alpha = 0.5f;
                Eff.SetActive(false);
                break;
            default:
                break;
        }
    }

    void OnCharacterClick(GameObject go)
    {
        if (this == CenterCha)
        {
            return;
        }
        if (this == LeftCha)
        {
            ClickLeftCha();
        }
        else if (this == rightCha)
        {
            ClickRightCha();
        }
        Callback.Invoke();
    }

    /// <summary>
    /// Right moves to centre, centre to left and left wraps round to right, with every clip played
    /// backwards; left, centre, right (A,B,C) become (B,C,A).
    /// </summary>
    public void ClickRightCha()
    {
        rightCha.Ani_CR(false);
        CenterCha.Ani_LC(false);
        LeftCha.Ani_RL(false);

        CharaccterChose tempCharaccterChose = CenterCha;
        CenterCha = rightCha;
        rightCha = LeftCha;
        LeftCha = tempCharaccterChose;
    }

    /// <summary>
    /// Mirror of ClickRightCha with forward clips: (A,B,C) become (C,A,B).
    /// </summary>
    public void ClickLeftCha()
    {
        LeftCha.Ani_LC(true);
        CenterCha.Ani_CR(true);
        rightCha.Ani_RL(true);

        CharaccterChose tempCharaccterChose = CenterCha;
        CenterCha = LeftCha;
        LeftCha = rightCha;
        rightCha = tempCharaccterChose;
    }
    
    public void Ani_RL(bool isForward)
    {
        // The wrapping character draws at order 2, below the two movers at order 4, and is raised
        // to 3 after half a second.
        uipanel.sortingOrder = 2;
        PlayAnimation(isForward, "CharacterChose_RL");
        StartCoroutine(OnRLFinish());
    }

    IEnumerator OnRLFinish()
    {
        yield return new WaitForSeconds(0.5f);
        uipanel.sortingOrder = 3;
    }

    /// <summary>
    /// Ani_LC and Ani_CR share OnLCFinish: whichever direction ends at the centre turns the effect
    /// on after 0.5 s, and the one leaving the centre turns it off at once.
    /// </summary>
    public void Ani_LC(bool isForward)
    {
        PlayAnimation(isForward, "CharacterChose_LC");
        uipanel.sortingOrder = 4;
        if (isForward)
        {
            StartCoroutine(OnLCFinish());
        }
        else
        {
            Eff.SetActive(false);
        }
    }

    IEnumerator OnLCFinish()
    {
        yield return new WaitForSeconds(0.5f);
        uipanel.depth = 3;
        Eff.SetActive(true);
    }

    public void Ani_CR(bool isForward)
    {
        PlayAnimation(isForward, "CharacterChose_CR");
        uipanel.sortingOrder = 4;
        if (!isForward)
        {
            StartCoroutine(OnLCFinish());
        }
        else
        {
            Eff.SetActive(false);
        }
    }

    /// <summary>
    /// Plays a clip forwards or backwards by setting the sign of its speed. A reversed clip at time
    /// 0 jumps to its end and a forward clip at its end rewinds to 0, so each call plays the full
    /// clip. An empty clip name applies this to every state.
    /// </summary>
    private void PlayAnimation(bool isForward, string clipName)
    {
        int dir = isForward ? 1 : -1;
        foreach (AnimationState tempAnimationState in ani)
        {
            if (string.IsNullOrEmpty(clipName) || tempAnimationState.name == clipName)
            {
                float tempSpeed = Mathf.Abs(tempAnimationState.speed);
                tempAnimationState.speed = tempSpeed * dir;
                if (dir == -1 && tempAnimationState.time == 0)
                {
                    tempAnimationState.time = tempAnimationState.length;
                }
                else if (dir == 1 && tempAnimationState.time == tempAnimationState.length)
                {
                    tempAnimationState.time = 0;
                }
            }
        }
        ani.Play(clipName);
    }
}
