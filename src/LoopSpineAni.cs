/*
 * Restarts a Spine skeleton animation on enable and then every loopInterval seconds, and cancels
 * the repeats on disable.
 */
using UnityEngine;

public class LoopSpineAni : MonoBehaviour 
{
    public SkeletonAnimation spineani;
    public int loopInterval = 10;

	void OnEnable () 
    {
        InvokeRepeating("PlayAnimation", 0, loopInterval);
	}

    void PlayAnimation()
    { 
        spineani.Reset();
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
