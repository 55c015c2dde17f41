/*
 * Shows one button per companion of a mercenary, reusing the prefab button and cloning more as
 * needed. Holding a button opens the panel for that companion, and releasing it closes the panel.
 */
using UnityEngine;

public class Relevancy : MonoBehaviour
{
    public RelevancyBtn ButtonPrefab;

    public RelevancyPanel relevancyPanel;

    /// <summary>
    /// The prefab is entry 0 and serves as the first button.
    /// </summary>
    System.Collections.Generic.List<RelevancyBtn> List = new System.Collections.Generic.List<RelevancyBtn>();

    void Awake()
    {
        List.Add(ButtonPrefab);
    }

    public void Show(MercenaryInfo merc)
    {
        if (merc.mercBase.companion == null || merc.mercBase.companion.Count == 0)
        {
            // With no companions every button is hidden, including extra buttons from an earlier
            // fighter.
            for (int i = 0; i < List.Count; ++i)
            {
                List[i].gameObject.SetActive(false);
            }
            return;
        }

        // Companion i, counted from 1, uses button i - 1. Extra buttons are cloned under the
        // prefab's parent.
        for (int i = 1; i <= merc.mercBase.companion.Count; i++)
        {

            if (i <= List.Count)
            {
                List[i - 1].Init(merc.mercBase.companion[i - 1], this.OnPress);
            }
            else
            {
                var go = GameObjectTools.InstantiateToPoint(ButtonPrefab.gameObject, ButtonPrefab.transform.parent);
                var btn = go.GetComponent<RelevancyBtn>();
                btn.Init(merc.mercBase.companion[i - 1], this.OnPress);
                List.Add(btn);

                // Restacks every button after each clone, 80 units apart downward. The button at
                // index 2 sits at y = -160.
                ResetPosition();
            }
        }

        // Buttons beyond the companion count are hidden.
        for (int i = merc.mercBase.companion.Count; i < List.Count; ++i)
        {
            List[i].gameObject.SetActive(false);
        }
    }

    private void ResetPosition()
    {
        for (int i = 0; i < List.Count; ++i)
        {
            List[i].transform.localPosition = i * new Vector3(0, -80, 0);
        }
    }

    /// <summary>
    /// A press shows the panel for that companion, and a release closes it.
    /// </summary>
    void OnPress(bool press, OBRANOR.Config.R2CfgMerCompanion obj)
    {
        if (press)
        {
            relevancyPanel.Show(obj);
        }
        else
        {
            relevancyPanel.Close();
        }
    }
}
