using UnityEngine;

/// <summary>
/// Base of every window and panel that UIManager opens. Unity's messages come in here and go on to
/// the virtual steps the windows override (OnAwake, OnStart, DoUpdate, DoEnable, DoDisable,
/// doDestroy). Every UIButton in the window sends its tap to buttonEventBase, which windows switch
/// on by the button's name. isDialogWindow and isNeedAnimation are set on the window's prefab.
/// </summary>
public class WindowBase : MonoBase
{
    public bool isDialogWindow;
    public bool isNeedAnimation;

    /// <summary>Whether the window was woken from hidden rather than newly opened (ConfirmBox keeps it).</summary>
    protected bool isAwakeformHide;

    private bool buttonsWired;

    public bool IsDestoryed { get; private set; }

    void Awake()
    {
        WireButtons();
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        DoUpdate();
    }

    void OnEnable()
    {
        DoEnable();
    }

    void OnDisable()
    {
        DoDisable();
    }

    void OnDestroy()
    {
        OnBeginCloseWindow();
        doDestroy();
        IsDestoryed = true;
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnStart()
    {
    }

    /// <summary>UIManager calls this when it has opened the window.</summary>
    public virtual void OnWindowOpened()
    {
        // A window with its own Awake did not pass through WindowBase's.
        WireButtons();
        FuncTipsManger.Instance.ShowMarks();
    }

    public virtual void DoUpdate()
    {
    }

    protected virtual void DoEnable()
    {
    }

    public virtual void DoDisable()
    {
    }

    public virtual void OnBeginCloseWindow()
    {
    }

    public virtual void doDestroy()
    {
    }

    /// <summary>Shows the window again when the back key returns to it.</summary>
    public virtual void restoreWindow()
    {
        gameObject.SetActive(true);
    }

    /// <summary>Closes and destroys this window through UIManager.</summary>
    public void destoryWindow()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    /// <summary>A button in the window was tapped: the click sound plays. The window's shared "CloseBtn" closes it once
    /// the window's own handler has run, unless that handler decides on closing itself (HandlesOwnClose) or the button
    /// is a panel's, with a handler of its own.</summary>
    public virtual void buttonEventBase(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1);
        if (go.name == "CloseBtn" && !HandlesOwnClose && !HasOwnHandler(go))
            Invoke("destoryWindow", 0f);
    }

    private static bool HasOwnHandler(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return (button != null && button.onClick.Count > 0)
            || (listener != null && listener.onClick != null && listener.onClick.GetInvocationList().Length > 1);
    }

    /// <summary>True for a window that closes on its CloseBtn only in some states (a spin running, a result not saved).</summary>
    protected virtual bool HandlesOwnClose
    {
        get { return false; }
    }

    private void WireButtons()
    {
        if (buttonsWired)
            return;
        buttonsWired = true;
        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            if (OwnerOf(buttons[i].transform) == this)
                UIEventListener.Get(buttons[i].gameObject).onClick += buttonEventBase;
        }
    }

    /// <summary>The nearest window above a button: a panel inside a window takes its own buttons.</summary>
    private static WindowBase OwnerOf(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            WindowBase win = t.GetComponent<WindowBase>();
            if (win != null)
                return win;
        }
        return null;
    }
}
