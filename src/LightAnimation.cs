/*
 * Cycles a texture's UV window through three vertical bands, one step every speed seconds, from a
 * coroutine started on Start.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.R2Core;

public class LightAnimation : MonoBehaviour 
{
	public UITexture texture;
    public float speed = 0.5f;

	void Start () 
	{
		StartCoroutine (PlayAni ());
	}

    IEnumerator PlayAni()
    {
        int count = 0;
        int index = 0;
        while (true)
        {
            count++;
            // count 1, 2, 3 give index 2, 1, 3, so the y offset repeats 2/3, 1/3, 3/3.
            index = count % 3;
            index = 3 - index;
            yield return new WaitForSeconds(speed);

			texture.uvRect = new Rect(0f, (index / 3f), 8f, 0.333f);
        }
    }
}
