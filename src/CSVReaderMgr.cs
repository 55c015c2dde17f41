using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a CSV table from Resources: the first line names the columns, each later line is a record,
/// keyed by its first cell. Also counts the tables named in mLoadingCSV as they load.
/// </summary>
public class CSVReaderMgr
{
    public class CSVNode
    {
        public Dictionary<string, string> dicNodeString = new Dictionary<string, string>();
    }

    public delegate void CallBackFunction(CSVNode node, string index);

    /// <summary>Tables whose load the loading screen waits for.</summary>
    public static List<string> mLoadingCSV = new List<string>();

    public static int mNLoadingNum;

    public static bool _bCSVLoaded;

    public static void ReadCSV(string fileName, CallBackFunction callBack)
    {
        TextAsset ta = Resources.Load<TextAsset>(fileName);
        if (ta == null)
        {
            Debug.LogError("CSV not found: " + fileName);
            return;
        }
        string[] lines = ta.text.Replace("\r", "").Split('\n');
        string[] head = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
                continue;
            string[] cells = lines[i].Split(',');
            CSVNode node = new CSVNode();
            for (int c = 0; c < head.Length && c < cells.Length; c++)
                node.dicNodeString[head[c]] = cells[c];
            callBack(node, cells[0]);
        }
    }
}
