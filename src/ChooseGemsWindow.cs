using UnityEngine;

/// <summary>
/// Gem choice window; it has no behaviour of its own beyond WindowBase.
/// </summary>
public class ChooseGemsWindow : WindowBase 
{
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
}
