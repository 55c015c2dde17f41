using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps a protocol id to the handlers that read its message. Ids come as int, short, ushort or an
/// enum value; Network hands each received packet to Dispatch on the main thread.
/// </summary>
public class MessageDispatcher : Singleton<MessageDispatcher>
{
    public delegate void GameMsgFunc(LanveTo.ByteArray bytes);

    private readonly Dictionary<int, GameMsgFunc> handlers = new Dictionary<int, GameMsgFunc>();

    public void RegeditMsgFunc(System.ValueType id, GameMsgFunc func)
    {
        int key = System.Convert.ToInt32(id);
        GameMsgFunc old;
        handlers.TryGetValue(key, out old);
        handlers[key] = old + func;
    }

    public void Dispatch(short protoId, LanveTo.ByteArray bytes)
    {
        GameMsgFunc func;
        if (!handlers.TryGetValue(protoId, out func) || func == null)
        {
            Debug.LogWarning("MessageDispatcher: no handler for message " + protoId);
            return;
        }
        // Each handler reads the message from its start.
        foreach (GameMsgFunc one in func.GetInvocationList())
        {
            bytes.Position = 0;
            try
            {
                one(bytes);
            }
            catch (System.Exception e)
            {
                Debug.LogError("MessageDispatcher: message " + protoId + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
