/*
 * One selectable role entry. Show sets the icons and hides the selection mark, and a click reports
 * the item to its callback before marking it selected.
 */
using System;
using OBRANOR;
using UnityEngine;

public class ChoseRoleItem : MonoBehaviour
{
    public SpriteSwitch RoleIcon;
    public SpriteSwitch careerss;
    public GameObject SelectedGo;

    public int mcareer;
    public int msex;
    bool mSelected;

    public Action<ChoseRoleItem> callback;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = ClickBtn;
        
    }

    void ClickBtn(GameObject go)
    {
        if (callback != null)
        {
            callback(this);
        }
        Select(true);
    }

    public void Show(int career,int sex)
    {
        SelectedGo.SetActive(false);
        // Icon id is career*2 - sex; for example, career 3 gives 6 for sex 0 and 5 for sex 1.
        int iconId = (career * 2) - sex;
        RoleIcon.ChangeSprite(iconId);
        careerss.ChangeSprite(career);

        mcareer = career;
        msex = sex;
    }

    public void Select(bool se)
    {
        SelectedGo.SetActive(se);
    }
}
