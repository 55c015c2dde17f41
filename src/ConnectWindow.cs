/*
 * Declares a window type that adds nothing to WindowBase.
 */
using UnityEngine;
using LanveTo;
using LitJson;


public class ConnectWindow : WindowBase 
{

		
}
