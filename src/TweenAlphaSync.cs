/*
 * Each frame, maps source alpha onto minValue..maxValue for target, e.g. 0.5 between 0.2 and 1
 * gives 0.6.
 */
using UnityEngine;

public class TweenAlphaSync : MonoBehaviour{
    public UIWidget  source;
    public  UIWidget target;
    public  float minValue;
    public   float maxValue;
     void   Update(){
         target.alpha= Mathf.Lerp(minValue,maxValue,source.alpha);
    }
}
