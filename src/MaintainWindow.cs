/*
 * Counts EnterQAMode calls; exactly the tenth triggers the GameManager object's
 * UpdateMgr.BeginUpdateRes.
 */
using UnityEngine;

public class MaintainWindow : WindowBase
{
	private int	pressTime;
    public void EnterQAMode()
    {
        pressTime++;
        if (pressTime == 10)
        {
            GameManager.Instance.gameObject.GetComponent<UpdateMgr>().BeginUpdateRes();
        }
    }
}
