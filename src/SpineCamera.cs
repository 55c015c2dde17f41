/*
 * Keeps the most recently awakened instance in a static property and swaps the skeleton shown on
 * its HeroAnimation child. Instance is null until an Awake has run.
 */
using UnityEngine;

public class SpineCamera : MonoBehaviour {
    private static SpineCamera m_instance = null;
    public static SpineCamera Instance {
        get {
            return m_instance;
        }
    }

    void Awake() {
        m_instance = this;
    }

    // Use this for initialization
    void Start() {

    }

    public void ShowAnimation(SkeletonDataAsset skeletonDataAsset) {
        GameObject heroAnimation = this.transform.FindChild("HeroAnimation").gameObject;
        // The child is switched on if needed; its animation then gets the new data, is set to
        // ignore battle speed and is Reset.
        if (!heroAnimation.activeSelf) {
            heroAnimation.SetActive(true);
        }
        SkeletonAnimation skeletonAnimation = this.transform.Find("HeroAnimation").GetComponent<SkeletonAnimation>();
        skeletonAnimation.IgnoreBattleSpeed = true;
        skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
        skeletonAnimation.Reset();
    }
}
