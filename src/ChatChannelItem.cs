/*
 * A chat-channel option in a selectable list: clicking it hides the list that holds it, and when
 * its toggle turns on it makes its channel the current chat channel and raises UpdateChatChannel
 * so listeners refresh.
 */
using UnityEngine;

public class ChatChannelItem : MonoBehaviour
{
    public UIToggle toggle;
    public ChatChannel Chanel;


    public UILabel NameLabel;


    // Use this for initialization
    void Awake ()
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
        
        EventDelegate.Add(toggle.onChange, OnValueChange);

        // Only the country channel relabels itself, taking its text from the current language
        // setting's value.
        if (ChatChannel.country == Chanel)
        {
            NameLabel.text = Singleton<GameData>.Instance.settingData.CurLantypeData.value;
        }
    }
    
    void Start () 
    {
    	
    }
    private void OnItemClick(GameObject go)
    {
        this.transform.parent.gameObject.SetActive(false);
    }
    private void OnValueChange()
    {
        if (toggle.value)
        {
            Singleton<GameData>.Instance.chatData.CurChatChannel = Chanel;
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateChatChannel);
        }
    }
}
