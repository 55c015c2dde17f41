// Stand-in for NGUI's UISlider: a progress bar (the player does not drag it here).
public class UISlider : UIProgressBar
{
}
