/*
 * A toggle that flips its status on each click, swaps its background sprite, and shows one of two
 * objects.
 */
using UnityEngine;


public class TweenToggle :MonoBehaviour{
    public UISprite bgSprite;
    public string onSpriteName;
    public string offSpriteName;
    public bool   isStartTure;
    public UIPlayTween playTween;
    private bool _status;
    public  bool status{
        get{
            return _status;
        }
    }
    public   CallBack<TweenToggle>  onToggleNode;
     void   Start(){
        // Plays the tween forward without changing status, which stays off.
        if(isStartTure)playTween.Play(true);
    }
    public void ToggleSprite(){
        _status=!_status;
        bgSprite.spriteName=_status?onSpriteName:offSpriteName;
        // The listener sees the new status but runs before the tween and the parts are updated.
        if(onToggleNode!=null)onToggleNode(this);
        playTween.enabled=!status;
        activePart.SetActive(status);
        unactivePart.SetActive(!status);
        UpdateToggle();        
    }    
    public GameObject activePart;
    public GameObject unactivePart;
    /// <summary>
    /// Subclass hook, run last once all state is set.
    /// </summary>
    public virtual void UpdateToggle(){
    
    }
    
}
