// Stand-in for NGUI's UIRoot: the top of the UI; scales the UI to a fixed virtual screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>The UI is laid out for manualHeight units on any screen: the root scale maps them to pixels.</summary>
    void Update()
    {
        float s = manualHeight > 0 ? 2f / manualHeight : 1f;
        transform.localScale = new Vector3(s, s, s);
    }
}
