/*
 * Animates one floating combat number near an actor's chest and reports back when the move ends.
 * Awake caches the tweens and the offsets and durations set on the prefab. ShowHurtNum reparents
 * the label to the battle top layer, picks text and colour by HurtType, then starts the move and
 * the fade. callBack fires when the cached TweenPosition finishes.
 */
using UnityEngine;

public class HurtNumTips : MonoBehaviour
{
    public delegate void OnFinished(GameObject go);
    public OnFinished callBack;

    TweenPosition tweenPosition;
    TweenAlpha tweenAlpha;
    TweenScale tweenScale;

    Transform mytran;

    Vector3 orgForm;
    Vector3 orgTo;

    float m_durationPosition;
    float m_durationAlpha;

    void Awake()
    {
        mytran = transform;
        tweenPosition = GetComponent<TweenPosition>();
        tweenPosition.AddOnFinished(OnTweenFinished);
        tweenScale = GetComponent<TweenScale>();
        // The prefab's from and to positions are kept as offsets added to the chest position on
        // every show.
        orgForm = tweenPosition.from;
        orgTo = tweenPosition.to;

        tweenAlpha = GetComponent<TweenAlpha>();

        m_durationAlpha = tweenAlpha.duration;
        m_durationPosition = tweenPosition.duration;
    }

    void OnTweenFinished()
    {
        if (callBack != null)
        {
            callBack(gameObject);
        }
    }

    public void ShowHurtNum(XActor actor, HurtType type, int num)
    {
        // Start and end points are the chest bone position plus the actor's local position, each
        // shifted by those offsets.
        Vector3 pos = actor.GetBonePositionWithFlipX("chesthit") + actor.transform.localPosition;
        Vector3 moveTo = pos + orgTo;
        mytran.parent = BattleLogic.Instance.TopLayer;
        mytran.localPosition = pos + orgForm;
        mytran.localEulerAngles = Vector3.zero;
        mytran.localScale = Vector3.one;

        UILabel label = mytran.GetComponent<UILabel>();
        string showText = string.Empty;

        bool needOpenTween = false;
        // HP and MP show empty text for 0, while a critical hit shows its number without a plus
        // sign for 0 or less. Miss and Immune show fixed text, and any other type shows its enum
        // name.
        switch (type)
        {
            case HurtType.HP:
                if (num > 0)
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2041") + "+" + num, R2Color.RED3);
                }
                else if (num < 0)
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2041") + num, R2Color.RED1);
                }
                break;
            case HurtType.MP:
                if (num > 0)
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2042") + "+" + num, R2Color.BLUE);
                }
                else if (num < 0)
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2042") + num, R2Color.BLUE);
                }
                break;
            case HurtType.Cirt:
                if (num > 0)
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2041") + "+" + num, R2Color.ORANGE);
                }
                else
                {
                    showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2041") + num, R2Color.ORANGE);
                }

                needOpenTween = true;
                break;
            case HurtType.Miss:
                showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2043"), R2Color.REDWINE);
                break;
            case HurtType.Immune:
                showText = ColorUtil.SetTextColor(LanguageRead.TextById("battle2044"), R2Color.REDWINE);
                break;
            default:
                showText = ColorUtil.SetTextColor(type.ToString(), R2Color.REDWINE);
                break;
        }
        label.text = showText;

        gameObject.SetActive(true);

        // Critical hits play the scale tween first, so the move waits for its duration. The move
        // lasts 1 / BattleSpeed seconds, 0.5 at speed 2. The fade is delayed by the cached move
        // duration minus the fade duration, e.g. 1.0 - 0.3 = 0.7, so the fade ends as a move of
        // the cached length ends.
        if (needOpenTween)
        {
            tweenScale.enabled = true;
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();

            TweenPosition tp = TweenPosition.Begin(gameObject, 1f / BattleLogic.BattleSpeed, moveTo);
            tp.delay = tweenScale.duration;

            tweenAlpha.delay = tweenScale.duration + m_durationPosition - m_durationAlpha;
        }
        else
        {
            tweenScale.enabled = false;

            TweenPosition tp = TweenPosition.Begin(gameObject, 1f / BattleLogic.BattleSpeed, moveTo);
            tp.delay = 0;
            tweenAlpha.delay = m_durationPosition - m_durationAlpha;
        }
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }
}
