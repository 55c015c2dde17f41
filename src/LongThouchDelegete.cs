/*
 * Shows TaskWindow's box tip while a press is held, and hides it on release. OnPressed starts a
 * timer that Update advances each frame. Once the press has lasted more than 0.1 s, the tip is
 * shown if it is not already visible. OnReleased resets the timer and hides the tip.
 */
using UnityEngine;

public class LongThouchDelegete : MonoBehaviour
{
    private UIButton button;
    private bool pressed;
    public int index;
    private float totalTime;
    private float timeDelay = 0.1f;
    void Start()
    {
        button = GetComponent<UIButton>();
    }

    void Update()
    {
        if (pressed)
        {
            totalTime += Time.deltaTime;
            // The tip only shows after the delay, so a quick tap does not open it. IsShowBox stops
            // it from being reopened on every frame.
            if (totalTime > timeDelay)
            {
                var ui = UIManager.Instance.getWindow<TaskWindow>();
                if (ui != null && !ui.IsShowBox())
                {
                    ui.ShowBoxTip(index, true);
                }
            }
        }
    }

    public void OnPressed()
    {
        pressed = true;
    }

    public void OnReleased()
    {
        pressed = false;
        // Resetting here makes the next press wait the full delay again.
        totalTime = 0.0f;
        var ui = UIManager.Instance.getWindow<TaskWindow>();
        if (ui != null)
        {
            ui.ShowBoxTip(index, false);
        }

    }
}
