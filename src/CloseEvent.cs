using UnityEngine;

public class CloseEvent : MonoBehaviour
{
    //每个界面都有的功能，按下关闭将窗口destory
    //全都使用closer以下功能
    public GameObject theGameObject;

    #region test
    // Use this for initialization
    void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    #endregion

    /// <summary>
    /// Closes the window by the name of theGameObject, so that name must match the name the UI
    /// manager registered.
    /// </summary>
    void OnClick()
    {
        AudioManager.Instance.PlayAudio(1);
        Singleton<UIManager>.Instance.removeWindowByName(theGameObject.name);
    }
}
