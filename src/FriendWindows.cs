/*
 * Switches three child panels by their tab toggles and refreshes whichever panels are visible.
 * List events refresh the friend and request panels, and the feather event refreshes the gift
 * panel only while its tab is on. OnAwake registers four handlers and requests the request and
 * recommendation lists; doDestroy unregisters the same four, so no event reaches a destroyed
 * window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friends screen: tabs for the friend list, requests and recommendations, and feather gifts.
/// MainTownWindow opens it once the friend list has arrived.
/// </summary>
public class FriendWindows : WindowBase
{
    public UIToggle realTab;
    public UIToggle requestTab;
    public UIToggle giftTab;
    public FriendRealWindow realWindow;
    public FriendRequestWindow requestWindow;
    public FriendGiftWindow giftWindow;

    public override void OnAwake()
    {
        base.OnAwake();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendList, OnFriendList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendRequest, OnRequestList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRecommendFriend, OnRequestList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateWing, OnFeathers);
        // All three toggles share one handler, and it sets every panel from the current toggle
        // values, so a switch that fires it more than once gives the same result.
        EventDelegate.Add(realTab.onChange, OnTabChange);
        EventDelegate.Add(requestTab.onChange, OnTabChange);
        EventDelegate.Add(giftTab.onChange, OnTabChange);
        FriendLogic.ReqFriendReqList();
        FriendLogic.ReqFriendRecommendList();
        // Shows the tab that starts selected without waiting for a toggle change.
        OnTabChange();
    }

    private void OnTabChange()
    {
        realWindow.gameObject.SetActive(realTab.value);
        requestWindow.gameObject.SetActive(requestTab.value);
        giftWindow.gameObject.SetActive(giftTab.value);
        if (realTab.value)
            realWindow.UpdateWindow();
        if (requestTab.value)
            requestWindow.UpdateWindow();
        if (giftTab.value)
        {
            // Each time the gift tab is shown, the feather friend list starts empty before the
            // panel draws.
            FriendLogicData.Data.FeatherFriendList = new List<FriendInfo>();
            giftWindow.UpdateWindow();
        }
    }

    private void OnFriendList(params object[] par)
    {
        // Refreshes even while the friend tab is hidden, unlike the feather handler.
        realWindow.UpdateWindow();
    }

    private void OnRequestList(params object[] par)
    {
        requestWindow.UpdateWindow();
    }

    /// <summary>The feather asks or their counts changed (WingLogic): the gift tab shows them again.</summary>
    private void OnFeathers(params object[] par)
    {
        if (giftTab.value)
            giftWindow.UpdateWindow();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void doDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendList, OnFriendList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendRequest, OnRequestList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRecommendFriend, OnRequestList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, OnFeathers);
        base.doDestroy();
    }
}
