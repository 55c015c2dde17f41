/*
 * Draws a fractional progress meter across the UISprite children found in Awake, filling them in
 * hierarchy order.
 */
using UnityEngine;

public class FriendPtView : MonoBehaviour
{   
    UISprite[] spriteArray;

    void Awake()
    {
        spriteArray = GetComponentsInChildren<UISprite>();
    }
    /// <summary>
    /// Sprites before the progress are filled fully and the rest get progress minus their index,
    /// e.g. 2.5 over four sprites gives 1, 1, 0.5 and -0.5.
    /// </summary>
    public void SetView(float friendptProgress)
    {
        for (int i = 0; i < spriteArray.Length; ++i)
        {
            if (i + 1 < friendptProgress)
            {
                spriteArray[i].fillAmount = 1f;
            }
            else
            {
                spriteArray[i].fillAmount = friendptProgress - i;
            }
        }
    }
}
