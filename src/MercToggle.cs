/*
 * Drives one of a group of three-state tab toggles whose looks are carried by animation clips.
 * Every enabled instance registers in the static list. Clicking one toggle moves it to statueB and
 * all others to statueC, and clicking the selected one returns all of them to statueA. The Statue
 * setter picks a clip and direction from the old and new state, records the selected toggle in the
 * static CurToggle and runs onChange. A static Trigger flag, cleared by Awake and by each click,
 * lets only the first toggle entering statueA in a pass run onChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimationOrTween;

public class MercToggle : MonoBehaviour
{

    /// <summary>
    /// The setter plays the idle clip only for none to statueA and logs an error for any other
    /// first value from none.
    /// </summary>
    public enum MerStatue
    {
        none,
        statueA,
        statueB,
        statueC,
    }

    public Animation animation;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>
    /// Set to the toggle that last entered statueB and cleared when any toggle enters statueA.
    /// Entering statueC leaves it unchanged, so listeners can tell a deselect caused by another
    /// selection from a full reset.
    /// </summary>
    public static MercToggle CurToggle = null;
    private MerStatue mStatue = MerStatue.none;
    public static List<MercToggle> list = new List<MercToggle>();
    /// <summary>
    /// Shared by all instances: once a toggle entering statueA has run onChange, later toggles
    /// entering statueA skip it until OnClick or Awake clears the flag.
    /// </summary>
    private static bool Trigger = false;
    public MerStatue Statue
    {
        get
        {
            return mStatue;
        }
        set
        {

            // Assigning the current value does nothing: no clip and no onChange.
            if (Statue != value)
            {
                // Each clip serves one pair of states and is played in opposite directions. For
                // example, statueB to statueA plays MercAddition_AB forward, while statueA to
                // statueB plays it reversed.
                switch (Statue)
                {
                    case MerStatue.none:
                        if (value == MerStatue.statueA)
                        {
                            PlayAnimationNA();
                        }
                        else
                        {
                            Debug.LogError("只能默认为全不选状态");
                        }
                        break;
                    case MerStatue.statueA:
                        if (value == MerStatue.statueB)
                        {
                            PlayAnimationAB(Direction.Reverse);
                        }
                        else if (value == MerStatue.statueC)
                        {
                            PlayAnimationAC(Direction.Forward);
                        }
                        break;
                    case MerStatue.statueB:
                        if (value == MerStatue.statueA)
                        {
                            PlayAnimationAB(Direction.Forward);
                        }
                        else if (value == MerStatue.statueC)
                        {
                            PlayAnimationBC(Direction.Forward);
                        }
                        break;
                    case MerStatue.statueC:
                        if (value == MerStatue.statueA)
                        {
                            PlayAnimationAC(Direction.Reverse);
                        }
                        else if (value == MerStatue.statueB)
                        {
                            PlayAnimationBC(Direction.Reverse);
                        }
                        break;
                }

                mStatue = value;
                if (mStatue == MerStatue.statueB)
                {
                    CurToggle = this;
                }
                else if (mStatue == MerStatue.statueA)
                {
                    CurToggle = null;
                }
                // Example: clicking the selected toggle sets every toggle to statueA in list
                // order. The first one sets Trigger and notifies, and the rest stay silent, so
                // listeners refresh once.
                if (mStatue == MerStatue.statueA)
                {
                    if (!Trigger)
                    {
                        Trigger = true;
                        EventDelegate.Execute(onChange);
                    }
                }
                else
                {
                    EventDelegate.Execute(onChange);
                }
            }
        }
    }


    private void PlayAnimationAB(Direction dir)
    {
        animation.wrapMode = WrapMode.Once;
        ActiveAnimation.Play(animation, "MercAddition_AB", dir, EnableCondition.IgnoreDisabledState, DisableCondition.DoNotDisable);
        // Only the forward direction, which ends in statueA, schedules the idle clip after the
        // transition clip's length. The reverse direction schedules nothing.
        if (dir == Direction.Forward)
        {
            float length = animation.GetClip("MercAddition_AB").length;
            StartCoroutine(DelayPlayaniNA(length));
        }
    }

    /// <summary>
    /// Waits le seconds, the length of the transition clip, then crossfades to idle.
    /// </summary>
    IEnumerator DelayPlayaniNA(float le)
    {
        yield return new WaitForSeconds(le);
        PlayAnimationNA();
    }

    private void PlayAnimationAC(Direction dir)
    {
        ActiveAnimation.Play(animation, "MercAddition_AC", dir, EnableCondition.IgnoreDisabledState, DisableCondition.DoNotDisable);
        // Reverse is the statueC to statueA path, so it also hands over to idle when the clip
        // ends.
        if (dir == Direction.Reverse)
        {
            float length = animation.GetClip("MercAddition_AC").length;
            StartCoroutine(DelayPlayaniNA(length));
        }
    }

    private void PlayAnimationBC(Direction dir)
    {
        ActiveAnimation.Play(animation, "MercAddition_BC", dir, EnableCondition.IgnoreDisabledState, DisableCondition.DoNotDisable);
    }

    private void PlayAnimationNA()
    {
        animation.enabled = true;

        animation.CrossFade("MercAdditionIdle");

    }

    private void Awake()
    {
        // Every instance clears the shared flag, so the first Start that moves a toggle to statueA
        // runs onChange.
        Trigger = false;
    }


    private void Start()
    {
        Statue = MerStatue.statueA;
    }


    void OnEnable()
    {
        // OnClick walks this list, so only enabled toggles take part in the group.
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        // Clears the shared flag so this click's moves to statueA can notify once.
        Trigger = false;
        if (Statue == MerStatue.statueA || Statue == MerStatue.statueC)
        {
            // Selecting this toggle first makes CurToggle point to it before the others notify on
            // entering statueC.
            Statue = MerStatue.statueB;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != this)
                {
                    list[i].Statue = MerStatue.statueC;
                }
            }
        }
        else if (Statue == MerStatue.statueB)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Includes this toggle, which goes from statueB back to statueA.
                list[i].Statue = MerStatue.statueA;
            }
        }
    }
}
