/*
 * Makes a tab toggle switch SkillWindow's current grid type to this tab's type when the toggle
 * turns on.
 */
using UnityEngine;
public class TableState : MonoBehaviour
{
    public SkillGridType gridtype;
    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        EventDelegate.Add(toggle.onChange,Toggle);
    }

    void Toggle()
    {
        UIToggle toggle = UIToggle.current;
        // Change events also fire when a toggle turns off, and only the toggle that turns on sets
        // the type.
        if (toggle.value)
        {
            UIManager.Instance.getWindow<SkillWindow>().currGridType = gridtype;
        }
    }
}
