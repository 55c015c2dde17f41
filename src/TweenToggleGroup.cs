/*
 * Builds toggles from one template under a shared parent and links them, so that turning one on
 * reverses the tweens of the others that are on. curToggle returns the first toggle whose status
 * is on, or null if none is.
 */
using UnityEngine;
using System.Collections.Generic;

public class  TweenToggleGroup :MonoBehaviour{
    public    Transform  groupParent;
    public    TweenToggle   tweenToggleBase;
    public    List<TweenToggle>       tweenToggleList=new List<TweenToggle>();
    public   TweenToggle  curToggle{
        get{
            return     tweenToggleList.Find(e=>{var isOn=true; return  e.status==isOn;});
        }
    }
    public   void  BuildGroup(int  capacity){
        for( int i=0;i<capacity;i++){
             AddTweenToggle();
        }
    }
    public  TweenToggle  AddTweenToggle(){
        var toggle=Instantiate(tweenToggleBase) as TweenToggle;   
        toggle.transform.SetParent(groupParent);
        toggle.transform.localScale=   Vector3.one;
        toggle.gameObject.SetActive(true);
        // Replaces any listener copied from the template.
        toggle.onToggleNode=OnFinish;
        tweenToggleList.Add(toggle);
        return  toggle;
    }
    private  void  OnFinish(TweenToggle tToggle){
        if(tToggle.status){
            // Only the tweens are reversed here. The other toggles keep their status and sprites.
            tweenToggleList.ForEach(e=>{if(e!=tToggle&&e.status)e.playTween.Play(false);});
        }
    }
}
