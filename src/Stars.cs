using UnityEngine;

/// <summary>A row of star sprites: shows the first num stars in the sprite of the star tier.</summary>
public class Stars : MonoBehaviour
{
    public UISprite[] stars;
    /// <summary>Star sprite of each tier, from StarLV1 up.</summary>
    public string[] tierSprites = new string[] { "Star_1", "Star_2", "Star_3", "Star_4", "Star_5" };

    public void Show(int num, StarType type)
    {
        int tier = Mathf.Clamp((int)type, 0, tierSprites.Length - 1);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(i < num);
            stars[i].spriteName = tierSprites[tier];
        }
    }
}
