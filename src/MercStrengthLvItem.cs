/*
 * Shows the current strengthen level and, below level 50, the next level beside it; at 50 or above
 * the next-level part is hidden and the current part is centred.
 */
using UnityEngine;

public class MercStrengthLvItem : MonoBehaviour
{
    public UILabel CurLvLabel;
    public UILabel NextLvLabel;
    public GameObject CurObj;
    public GameObject OtherObj;

    Vector3 LeftPos;
    void Awake()
    {
        // The left position is stored so that it can be restored after the current part has been
        // centred.
        LeftPos = CurObj.transform.localPosition;
    }

    public void Show(int strenLV)
    {
        if (strenLV < 50)
        {
            CurObj.SetActive(true);
            OtherObj.SetActive(true);
            CurObj.transform.localPosition = LeftPos;
            NextLvLabel.text = (strenLV + 1).ToString();
        }
        else
        {
            OtherObj.SetActive(false);
            CurObj.transform.localPosition = Vector3.zero;
        }
        CurLvLabel.text = strenLV.ToString();
    }
    


}
