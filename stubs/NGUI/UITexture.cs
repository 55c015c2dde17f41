// Stand-in for NGUI's UITexture: keeps its texture (mainTexture, on UIWidget) and uv rectangle.
using UnityEngine;

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
