// Stand-in for the Facebook SDK wrapper (init, link sharing): logs each call, shares nothing.
using UnityEngine;

public class FacebookObject
{
    public enum fbType
    {
        type1,
        type2,
        type3,
        type4
    }

    private static FacebookObject instance;

    public static FacebookObject Instance
    {
        get { return instance ?? (instance = new FacebookObject()); }
    }

    public void InitFacebook()
    {
        Debug.Log("FacebookObject.InitFacebook: no social service here");
    }

    public void ShareLinks(string text, fbType type, int id)
    {
        Debug.Log("FacebookObject.ShareLinks " + type + " " + id + ": " + text);
    }
}
