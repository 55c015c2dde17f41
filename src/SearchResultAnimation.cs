using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flies one flyPrefab copy per draw of SearchItem.Curtype from the centre of fxParent to its cell
/// (rows of columns cells, centred), one after another; each landing is passed to onFlyEnd.
/// </summary>
public class SearchResultAnimation : MonoBehaviour
{
    public Transform fxParent;
    public GameObject flyPrefab;
    public int columns = 5;
    public Vector2 cellSize = new Vector2(150f, 160f);
    public float flyTime = 0.3f;
    public float interval = 0.15f;

    public Action<GameObject> onFlyEnd;

    public void PlayResultAni()
    {
        StopAllCoroutines();
        StartCoroutine(Fly(SearchItem.Curtype.drawTimes));
    }

    IEnumerator Fly(int count)
    {
        int rows = (count + columns - 1) / columns;
        for (int i = 0; i < count; i++)
        {
            int row = i / columns;
            int inRow = Mathf.Min(columns, count - row * columns);
            Vector3 target = new Vector3((i % columns - (inRow - 1) * 0.5f) * cellSize.x, ((rows - 1) * 0.5f - row) * cellSize.y, 0f);
            GameObject go = GameObjectTools.InstantiateToPoint(flyPrefab, fxParent);
            go.SetActive(true);
            TweenPosition tween = TweenPosition.Begin(go, flyTime, target);
            tween.AddOnFinished(() => { if (onFlyEnd != null) onFlyEnd(go); });
            yield return new WaitForSeconds(interval);
        }
    }
}
