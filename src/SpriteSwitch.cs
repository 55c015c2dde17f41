/*
 * Switches an NGUI UISprite to one of several named sprites chosen by a one-based ID, defaulting
 * to the sprite on this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteSwitch : MonoBehaviour
{
	//精灵的总数量
	public int SpriteCount = 0;
	public UISprite target;//面板精灵
	public string[] SpriteArray;//精灵数组
	public bool PixelSnap;//像素匹配
	// Use this for initialization
	[ExecuteInEditMode]
	void Start ()
	{
		if (target == null) {
			target = this.GetComponent<UISprite> ();
		}
	}

	//切换面板精灵
	public void ChangeSprite (int SpriteID)
	{
		if (!target.enabled) {
			target.enabled = true;
		}
		// ID 1 selects SpriteArray[0]. IDs of zero or less, or past the array length, leave the
		// name unchanged.
		if (SpriteArray != null && SpriteID > 0 && SpriteArray.Length >= SpriteID) {
			target.spriteName = SpriteArray [SpriteID - 1] as string;
			if (PixelSnap) {
				target.MakePixelPerfect ();
			}

		}
	}
}
