/*
 * Drives the list of current friends with six recycled rows and a delete mode that shows a remove
 * toggle on each row. The friend count comes from friendNum and the row data from friendRealInfos,
 * so the two are read together. UpdateWindow sets the scroll range and refills the rows, and the
 * confirm button sends the delete request and leaves delete mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendRealWindow : MonoBehaviour
{
    public UILabel friendNumLabel;
    public UIButton deleteButton;
    public UIButton returnButton;
    public UIButton confirmButton;
    public GameObject confirmDeletePart;
    
    public UIWrapContent wrapContent;
    public GameObject realFriendItemSource;
    public GameObject nofriendHint;
    
    bool m_inDeleteMode;
    /// <summary>
    /// Setter only: switching the mode swaps the confirm panel and the delete button and shows or
    /// hides every row's remove toggle together.
    /// </summary>
    bool inDeleteMode
    {
        set
        {
            m_inDeleteMode = value;
            confirmDeletePart.SetActive(m_inDeleteMode);
            deleteButton.gameObject.SetActive(!m_inDeleteMode);
            realFriendItemList.ForEach(e => e.removeFriendToggle.gameObject.SetActive(m_inDeleteMode));
        }
       
    }

    List<FriendItemReal> realFriendItemList = new List<FriendItemReal>();

    void Awake()
    {
        EventDelegate.Add(deleteButton.onClick, OnDeleteButtonClick);
        EventDelegate.Add(returnButton.onClick, OnReturnButtonClick);
        EventDelegate.Add(confirmButton.onClick, OnConfirmButtonClick);

        BuildList();
        wrapContent.onInitializeItem = OnUpdateRealFriendItem;
    }

    void OnConfirmButtonClick()
    {
        // The request is sent before leaving delete mode, and the toggles are hidden in the same
        // call.
        FriendLogic.ReqDeleteFriends();
        inDeleteMode = false;
    }
    void OnReturnButtonClick()
    {
        inDeleteMode = false;
    }
    void OnDeleteButtonClick()
    {
        inDeleteMode = true;
    }
    
    /// <summary>
    /// Same index mapping as the other lists: dataIndex is -realIndex, and rows at or past
    /// friendNum are hidden, which assumes friendNum does not exceed friendRealInfos.Count.
    /// </summary>
    void OnUpdateRealFriendItem(GameObject go, int wrapIndex, int realIndex)
    {       
        int count = Singleton<GameData>.Instance.friendLogicData.friendNum;

        int dataIndex = realIndex * -1;
        if (dataIndex < 0)
        {
            return;
        }

        if (dataIndex >= count)
        {
            realFriendItemList[wrapIndex].gameObject.SetActive(false);
        }
        else
        {
            FriendInfo itemInfo = Singleton<GameData>.Instance.friendLogicData.friendRealInfos[dataIndex];
            realFriendItemList[wrapIndex].gameObject.SetActive(true);
            realFriendItemList[wrapIndex].UpdateItem(itemInfo, dataIndex);
        }
    }
    void BuildList()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject itemObj = GameObject.Instantiate(realFriendItemSource, Vector3.zero, Quaternion.identity) as GameObject;
            itemObj.transform.SetParent(wrapContent.transform);
            itemObj.transform.localScale = Vector3.one;
            // Single-digit names keep alphabetical order equal to creation order, so wrapIndex
            // matches realFriendItemList.
            itemObj.name = "fitem" + i;
            itemObj.SetActive(true);

            FriendItemReal itemS = itemObj.GetComponent<FriendItemReal>();
            
            realFriendItemList.Add(itemS);
        }
        wrapContent.SortAlphabetically();
    }

    /// <summary>
    /// Refreshes the hint, the count label and minIndex (-count) from friendNum, then re-sorts so
    /// rows are filled again.
    /// </summary>
    public void UpdateWindow()
    {
        int count = Singleton<GameData>.Instance.friendLogicData.friendNum;
        nofriendHint.SetActive(count == 0);
        friendNumLabel.text = LanguageRead.TextById("friend002", count, 50);
        wrapContent.minIndex = count * -1;
        wrapContent.SortAlphabetically();
    }

    void OnDestroy()
    {
        EventDelegate.Remove(deleteButton.onClick, OnDeleteButtonClick);
        EventDelegate.Remove(returnButton.onClick, OnReturnButtonClick);
        EventDelegate.Remove(confirmButton.onClick, OnConfirmButtonClick);
    }

    
}
