// Stand-in for NGUI's UIWidgetContainer: the base of the input components (buttons, toggles).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
