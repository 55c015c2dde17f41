/*
 * Handles an NGUI click by clickType: CloseBtn removes the window named after theGameObject, and
 * InsertBtn does nothing.
 */
using UnityEngine;

public enum ClickEquipObjType
{
    CloseBtn = 1,
    InsertBtn,
}

public class EquipDetailClick : MonoBehaviour 
{
    public ClickEquipObjType clickType;
    public GameObject theGameObject;
    
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
    
    void OnClick()
    {
        switch (this.clickType)
        {
            case ClickEquipObjType.CloseBtn:
                // theGameObject must be assigned; its name is the window key.
                UIManager.Instance.removeWindowByName(theGameObject.name);
                break;
            case ClickEquipObjType.InsertBtn:
                break;
            default:
                break;
        }
    }
}
