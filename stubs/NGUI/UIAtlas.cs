// Stand-in for NGUI's UIAtlas: a placeholder atlas asset (no art); sprites refer to it by reference.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
