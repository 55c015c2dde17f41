// Stand-in for NGUI's UICamera: input arrives through Tap and Drag (called by the host and tests) and
// goes to the touched object as NGUI's messages (OnPress, OnSelect, OnClick, OnDragStart, OnDrag, OnDrop, OnDragEnd).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public GameObject pressed;
        public GameObject current;
        public Vector2 delta;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static MouseOrTouch currentTouch;
    public static GameObject selectedObject;
    public static Camera currentCamera;

    void Awake()
    {
        if (currentCamera == null)
            currentCamera = GetComponent<Camera>();
    }

    /// <summary>False when the object cannot take input: missing, inactive, or a disabled button.</summary>
    private static bool CanTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return false;
        foreach (UIButton b in go.GetComponents<UIButton>())
            if (!b.isEnabled)
                return false;
        return true;
    }

    private static void Notify(GameObject go, string message, object arg)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    private static void Select(GameObject go)
    {
        if (selectedObject == go)
            return;
        GameObject old = selectedObject;
        selectedObject = go;
        if (old != null)
            Notify(old, "OnSelect", false);
        Notify(go, "OnSelect", true);
    }

    /// <summary>A tap on go: OnPress(true), OnSelect(true), OnPress(false), OnClick. False if go takes no input.</summary>
    public static bool Tap(GameObject go)
    {
        if (!CanTouch(go))
            return false;
        currentTouch = new MouseOrTouch { pressed = go, current = go };
        Notify(go, "OnPress", true);
        Select(go);
        Notify(go, "OnPress", false);
        if (currentTouch.clickNotification != ClickNotification.None)
            Notify(go, "OnClick", null);
        currentTouch = null;
        return true;
    }

    /// <summary>A drag that starts on go, moves by delta and is released over dropTarget (may be null).
    /// A drag sends no OnClick.</summary>
    public static bool Drag(GameObject go, Vector2 delta, GameObject dropTarget)
    {
        if (!CanTouch(go))
            return false;
        currentTouch = new MouseOrTouch { pressed = go, current = go, delta = delta };
        Notify(go, "OnPress", true);
        Select(go);
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        currentTouch.current = dropTarget;
        if (dropTarget != null && dropTarget != go)
            Notify(dropTarget, "OnDrop", go);
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
        currentTouch = null;
        return true;
    }
}
