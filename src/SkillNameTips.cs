/*
 * Animates a skill-name tip. ShowSkillName activates the object, sets the label and tweens a value
 * from 0 to 1 over 1.5 seconds. OnShowUpdate uses that value to lift and fade the tip, and
 * showcomplete runs at the end if it is set.
 */
using UnityEngine;

/// <summary>
/// 技能面板技能切换名称提示， 动作提示
/// </summary>
public class SkillNameTips : MonoBehaviour 
{

    public UILabel nameLabel;

    private UIPanel panel;
    private float finalYPos = 200f;

    private Vector3 startPos = Vector3.zero;
    private Vector3 finalPos = Vector3.zero;

    public System.Action showcomplete;

    private void Awake()
    {
        panel = gameObject.GetComponent<UIPanel>();
    }

    /// <summary>
    /// 开始技能名称提示
    /// </summary>
    public void ShowSkillName(string skillname)
    {
        gameObject.SetActive(true);
        nameLabel.text = skillname;

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time",1.5f, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnShowUpdate", "oncompletetarget", gameObject, "oncomplete", "OnShowComplete"));
        // Both positions come from the current local position: start is 50 above it and end is
        // finalYPos above it. A later call therefore starts from wherever the previous tween left
        // the object.
        startPos = transform.localPosition + new Vector3(0, 50, 0);
        finalPos = transform.localPosition + new Vector3(0, finalYPos, 0);
    }

    void OnShowUpdate(float newValue)
    {
        // At a value of 0.5, y sits at the midpoint of 50 and 200, which is 125 above the origin,
        // and alpha is 0.75.
        transform.localPosition = new Vector3(finalPos.x, Mathf.Lerp(startPos.y, finalPos.y, newValue), finalPos.z);
        panel.alpha = Mathf.Lerp(1, 0.5f, newValue);
    }

    void OnShowComplete()
    {
        if(showcomplete != null)
        {
            showcomplete();
        }
    }
}
