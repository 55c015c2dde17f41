// Stand-in for NGUI's UISpriteAnimation: a flip-book over the sprites named namePrefix...; keeps its
// prefix and playing state (the placeholder atlas has no frames to show).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public bool isPlaying = true;

    public void Play() { isPlaying = true; }
    public void Pause() { isPlaying = false; }
}
