using UnityEngine;
using Assets.Scripts.R2Core;
using UnityEngine.UI;

/// <summary>
/// Component that only holds a cached root transform and has no behaviour.
/// </summary>
public class NumActivityObj : MonoBehaviour
{
	private Transform _Root;     
}
