// Stand-in for NGUI's UIToggledObjects: objects that follow the value of the UIToggle on the same object.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    /// <summary>The toggle runs its starting state as a change too, so this also sets the objects at start.</summary>
    void Awake()
    {
        EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled)
            return;
        bool val = UIToggle.current.value;
        foreach (GameObject go in activate)
            if (go != null)
                go.SetActive(val);
        foreach (GameObject go in deactivate)
            if (go != null)
                go.SetActive(!val);
    }
}
