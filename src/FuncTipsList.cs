/*
 * Holds a list of FuncTips plus an EffEnable flag, initially false.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuncTipsList
{
    public bool EffEnable = false;
    public List<FuncTips> TipsList = new List<FuncTips>();
}
