/*
 * Holds one tip entry: its type, numeric id and message.
 */
using UnityEngine;

public class TipsData
{
    public TipsType type;
    public int id;
    public string msg;
}
