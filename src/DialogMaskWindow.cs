/*
 * A mask window behind a dialog. RestDialog records the dialog it covers, and OnClickBtn removes
 * that recorded dialog.
 */
using UnityEngine;

public class DialogMaskWindow : WindowBase
{
    GameObject objBtn;
    WindowBase winDialog;

    void Awake()
    {
        objBtn = transform.Find("Mask").gameObject;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public void RestDialog(WindowBase win)
    {
        // A null window is ignored, and the previously recorded dialog is kept. Only a window
        // named "ConfirmBox", when the Mask child exists, asks UIManager to reset the mask.
        if (win!=null)
        {
            winDialog = win;

            if(objBtn!=null && win.name=="ConfirmBox")
            {
                Singleton<UIManager>.Instance.resetDialoagMaskWindow(winDialog);
            }
        }
    }

    public void OnClickBtn(GameObject obj)
    {
        Singleton<UIManager>.Instance.removeWindow(winDialog);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
        }
    }
}
