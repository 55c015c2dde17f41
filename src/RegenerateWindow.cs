/*
 * Drives the regeneration screens. RegenerateWindow asks the server for regeneration tasks when it
 * opens. On each RegenerateTaskUpdate event it rebuilds one RegenTaskItem per task from a
 * template, and each item reads its task by index from PlayerData. A task item's go-to button
 * closes the window, opens the main town and then opens the page named in the task config.
 * RegenerateAniWindow plays an animation and, half a second after it completes, replaces itself
 * with RegenerateSuccess, which chains two effect animations and fills its hint labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OBRANOR.Config;
using LanveTo;

public class RegenTaskItem : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel progressLabel;
    public UISprite taskSprite;
    public GameObject gotoButton;

    private INFO_REGENERATE_TASK taskInfo;

    void Awake()
    {
        gotoButton.AddComponent<UIEventListener>().onClick = OnClickGoToButton;
    }

    public void UpdateItem(int index)
    {
        // If the task or its config is missing, the labels keep their earlier text.
        taskInfo = PlayerData.GetRegenerateTask(index);
        if (taskInfo == null)
            return;

        R2CfgTaskRegenerate cfgInfo = R2CfgTaskRegenerate.dataMap.Get((int)taskInfo.taskId);
        if (cfgInfo == null)
            return;

        titleLabel.text = LanguageRead.TextById(cfgInfo.lanNameID);

        string curVal = taskInfo.curVal.ToString();
        string destVal = taskInfo.destVal.ToString();
        // NGUI colour tags show both numbers in green once the goal is met (curVal >= destVal) and
        // in red before that.
        if (taskInfo.curVal >= taskInfo.destVal)
        {
            curVal = "[00ff00]" + curVal;
            destVal = "[00ff00]" + destVal;
        }
        else
        {
            curVal = "[ff0000]" + curVal;
            destVal = "[ff0000]" + destVal;
        }

        // The description receives the raw goal first, then the coloured current and goal values.
        // For 3 of 5 it gets 5, "[ff0000]3" and "[ff0000]5".
        string progressText = LanguageRead.TextById(cfgInfo.description, taskInfo.destVal, curVal, destVal);
        progressLabel.text = progressText;

        taskSprite.spriteName = cfgInfo.icon;
        taskSprite.MakePixelPerfect();

    }

    void OnClickGoToButton(GameObject go)
    {
        // Uses the task stored by the most recent UpdateItem call. The steps run in order: close
        // the regeneration window, open the main town, then open the target page on top of it.
        R2CfgTaskRegenerate cfgInfo = R2CfgTaskRegenerate.dataMap.Get((int)taskInfo.taskId);
        if (cfgInfo == null)
            return;
        Singleton<UIManager>.Instance.removeWindow<RegenerateWindow>();
        Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
        Singleton<UIManager>.Instance.OpenUIWindow((UIManager.WindowID)cfgInfo.jumpPageId);
    }
}

public class RegenerateAniWindow : WindowBase
{

    public SkeletonAnimation regenAni;

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
        regenAni.gameObject.SetActive(true);
        // Reset restarts the animation on every open, and the Complete handler is attached after
        // the reset.
        regenAni.Reset();
        regenAni.state.Complete += AniComplete;
    }

    private void AniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // The coroutine runs on this window. It waits 0.5 seconds after the animation completes,
        // then removes this window and opens the success window.
        base.StartCoroutine(ShowRegenerateSuccess());
    }

    private System.Collections.IEnumerator ShowRegenerateSuccess()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<UIManager>.Instance.removeWindow(this);
        Singleton<UIManager>.Instance.openWindow<RegenerateSuccess>();
    }
}

public class RegenerateSuccess : WindowBase
{

    public GameObject Eff_back1;
    public GameObject Eff_back2;
    public GameObject CloseButton;
    public UITable hintTabel;
    public List<UILabel> hintLabels = new List<UILabel>();

    public override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddComponent<UIEventListener>().onClick = OnClickCloseButton;
    }

    void OnClickCloseButton(GameObject go)
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();

        // Eff_back1 plays first. When its animation completes, its handler hides it and starts
        // Eff_back2.
        Eff_back1.SetActive(true);
        Eff_back2.SetActive(false);
        SkeletonAnimation spine = Eff_back1.GetComponent<SkeletonAnimation>();
        spine.Reset();
        spine.state.Complete += Eff_back1SpineComplete;

        UpdateWindow();
    }

    void Eff_back1SpineComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        Eff_back1.SetActive(false);
        Eff_back2.SetActive(true);
        SkeletonAnimation spine = Eff_back2.GetComponent<SkeletonAnimation>();
        spine.Reset();
    }

    private  void UpdateWindow()
    {
        // Needs at least four labels. Label 1 depends on the player's career, and a career that
        // matches none of the cases leaves it unchanged. Reposition lays the table out again after
        // the texts change.
        hintLabels[0].text = LanguageRead.TextById("Reincarnation1019");
        switch ((ENUM_CAREER)PlayerData.Data.iCareer)
        {
            case ENUM_CAREER.Warrior:
                hintLabels[1].text = LanguageRead.TextById("Reincarnation1022");
                break;
            case ENUM_CAREER.Huntsman:
                hintLabels[1].text = LanguageRead.TextById("Reincarnation1020");
                break;
            case ENUM_CAREER.Master:
                hintLabels[1].text = LanguageRead.TextById("Reincarnation1021");
                break;
        }
        hintLabels[2].text = LanguageRead.TextById("Reincarnation1024");
        hintLabels[3].text = LanguageRead.TextById("Reincarnation1023");
        hintTabel.Reposition();
    }

}

public class RegenerateWindow : WindowBase
{
    public GameObject taskItemPrefab;
    public UIGrid taskItemGrid;

    public List<UIToggle> toggles = new List<UIToggle>();

    public GameObject regenerateButton;

    public List<WindowTipButton> tipButtons = new List<WindowTipButton>();

    public override void OnAwake()
    {
        base.OnAwake();
        regenerateButton.AddComponent<UIEventListener>().onClick = OnClickRegenerateButton;

        // Pairs each tip button with the toggle at the same index, so removing a tip clears that
        // toggle. The toggles list therefore needs at least as many entries as tipButtons.
        // FindIndex returns the first match, so a button listed twice clears the toggle at its
        // first index.
        tipButtons.ForEach(e =>
        {
            int index = tipButtons.FindIndex(g => g == e);
            if (index != -1)
                e.RemoveDelegate = () =>
                {
                    toggles[index].value = false;
                };
        });
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
        // The handler is registered before the request is sent, so the reply's update event
        // reaches it. doDestroy removes the registration.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.RegenerateTaskUpdate, OnRegenerateTaskUpdate);

        PlayerLogic.SendGetRegenerateTask();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.RegenerateTaskUpdate, OnRegenerateTaskUpdate);
    }


    private void OnRegenerateTaskUpdate(params object[] par)
    {
        int count = Singleton<GameData>.Instance.playerData.regenerateTaskInfo.task.Count;
        // Walks the children from the last one down, so removing a child does not shift the
        // indexes still to be visited. The template is skipped when it sits under the grid.
        // Detaching before Destroy takes the child out of the grid at once, because Destroy only
        // completes at the end of the frame, so the Reposition below ignores it.
        for (int c = taskItemGrid.transform.childCount - 1; c >= 0; --c)
        {
            Transform child = taskItemGrid.transform.GetChild(c);
            if (child.gameObject == taskItemPrefab)
                continue;
            child.SetParent(null);
            UnityEngine.Object.Destroy(child.gameObject);
        }
        // Each update removes the items of an earlier update and builds a new item for every
        // task.
        for (int i = 0; i < count; ++i)
        {
            GameObject prefab = UnityEngine.Object.Instantiate(taskItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            prefab.transform.SetParent(taskItemGrid.transform);
            prefab.SetActive(true);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after reparenting.
            prefab.transform.localScale = Vector3.one;
            RegenTaskItem item = prefab.GetComponent<RegenTaskItem>();
            // Item i reads task i from PlayerData, which matches the count taken from
            // regenerateTaskInfo.
            item.UpdateItem(i);
        }
        taskItemGrid.Reposition();
    }

    void OnClickRegenerateButton(GameObject go)
    {
        PlayerLogic.SendRegenerate();
    }
}
