/*
 * Turns server notices into display text. The constructor binds the notice message to
 * RecvMsgCallback, which parses each notice into MsgData, queues it and calls ShowMsg. ShowMsg
 * takes at most one notice per call and only while bShowSign is false. It picks the text from a
 * language id or from an inline multi-language string, then substitutes parameters in two passes.
 * The first pass marks each value, and the second resolves typed markers such as item, mercenary
 * and skill ids into colored names. The finished text goes to UpdateMsgUI listeners and to the
 * chat broadcast list.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class MessageLogic : Singleton<MessageLogic>
{
    /// <summary>
    /// While true, ShowMsg returns immediately and queued notices stay waiting; Init resets it to
    /// false.
    /// </summary>
    public bool bShowSign { get; set; }

    /// <summary>
    /// Notices wait here in arrival order until ShowMsg dequeues them one at a time.
    /// </summary>
    public Queue<MsgData> msgDataQueue = new Queue<MsgData>();

    public MessageLogic()
    {
        // Bound in the constructor, so notices are handled from the first access to Instance, even
        // before Init runs.
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x0ff6, RecvMsgCallback);
    }

    public void Init()
    {
        this.bShowSign = false;
    }

    public void SendMsg()
    {
        C2W_MSG msg = new C2W_MSG();
        // The request carries no fields.
        Network.Instance.GetMsgSender().Send<C2W_MSG>(msg);
        UnityEngine.Debug.Log("zz send msg");
    }

    private void RecvMsgCallback(ByteArray bytes)
    {
        W2C_MSG tmsg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MSG>(bytes);
        UnityEngine.Debug.Log("zz recv msg");
        for (int i = 0; i < tmsg.notices.Count; i++)
        {
            MsgData msgItem = new MsgData();
            msgItem.DataParse(tmsg.notices[i]);
            this.msgDataQueue.Enqueue(msgItem);
        }
        // Only one notice is shown per received message, however many were queued; the rest wait
        // for later ShowMsg calls.
        this.ShowMsg();
    }

    public void ShowMsg()
    {
        if (this.bShowSign)
        {
            return;
        }
        if (this.msgDataQueue.Count > 0)
        {
            MsgData msgData = this.msgDataQueue.Dequeue();
            string msgContent = string.Empty;
            string content = string.Empty;
            // An empty language id means strMsgContent holds inline text with one entry per
            // language, separated by '^'.
            if (msgData.iMsgLanId == string.Empty)
            {
                content = msgData.strMsgContent;
                // Trimming trailing '^' keeps Split from producing a final empty entry, which
                // Substring(0, 2) below could not handle.
                content = content.TrimEnd(new char[]
				{
					'^'
				});
                string[] langEntries = content.Split(new char[]
				{
					'^'
				});
                int i = 0;
                while (i < langEntries.Length)
                {
                    // Each entry is a two-character language code, one separator character, then
                    // the text; for example, "en:Hello" gives "en" and "Hello". If no entry
                    // matches the current language, content ends up empty.
                    string iniType = langEntries[i].Substring(0, 2);
                    string dialog = langEntries[i].Remove(0, 3);
                    if (string.Equals(iniType, LanguageRead.lanType()))
                    {
                        content = dialog;
                        break;
                    }
                    else
                    {
                        content = string.Empty;
                        i++;
                    }
                }
            }
            else
            {
                content = LanguageRead.TextById(msgData.iMsgLanId, new object[0]);
            }
            // Parameters are '|'-separated; an empty parameter string splits into one empty
            // element, so the template is shown unformatted.
            string[] parmArray = msgData.strMsgParams.Split(new char[]
			{
				'|'
			});
            if (parmArray[0] == string.Empty)
            {
                msgContent = content;
            }
            else
            {
                int paramCount = parmArray.Length;
                // First pass: each parameter is wrapped as "<param>", so a template "[itemid]{0}
                // found" with parameter 1001 becomes "[itemid]<1001> found". With more than five
                // parameters no case matches and the text becomes empty.
                switch (paramCount)
                {
                    case 1:
                        msgContent = string.Format(content, this.SpliceString(parmArray[0]));
                        break;
                    case 2:
                        msgContent = string.Format(content, this.SpliceString(parmArray[0]), this.SpliceString(parmArray[1]));
                        break;
                    case 3:
                        msgContent = string.Format(content, this.SpliceString(parmArray[0]), this.SpliceString(parmArray[1]), this.SpliceString(parmArray[2]));
                        break;
                    case 4:
                        msgContent = string.Format(content, new object[]
					{
						this.SpliceString(parmArray[0]),
						this.SpliceString(parmArray[1]),
						this.SpliceString(parmArray[2]),
						this.SpliceString(parmArray[3])
					});
                        break;
                    case 5:
                        msgContent = string.Format(content, new object[]
					{
						this.SpliceString(parmArray[0]),
						this.SpliceString(parmArray[1]),
						this.SpliceString(parmArray[2]),
						this.SpliceString(parmArray[3]),
						this.SpliceString(parmArray[4])
					});
                        break;
                }
                content = msgContent;
                List<string> mainType = new List<string>();
                List<string> childType = new List<string>();
                mainType.Clear();
                childType.Clear();
                // Once per parameter, the first [...] is taken as a type and removed, then the
                // first <...> as a value, which is removed and replaced by "{i}". "[itemid]<1001>
                // found" yields type "itemid", value "1001" and the text "{0} found".
                for (int i = 0; i < parmArray.Length; i++)
                {
                    int typeStart = -1;
                    typeStart = content.IndexOf('[');
                    int typeEnd = -1;
                    typeEnd = content.IndexOf(']');
                    if (typeStart != -1 && typeEnd != -1)
                    {
                        string typeStr2 = content.Substring(typeStart + 1, typeEnd - typeStart - 1);
                        typeStr2 = typeStr2.ToLower();
                        mainType.Add(typeStr2);
                        content = content.Remove(typeStart, typeEnd - typeStart + 1);
                    }
                    int valueStart = -1;
                    valueStart = content.IndexOf('<');
                    int valueEnd = -1;
                    valueEnd = content.IndexOf('>');
                    if (valueStart != -1 && valueEnd != -1)
                    {
                        string typeStr3 = content.Substring(valueStart + 1, valueEnd - valueStart - 1);
                        typeStr3 = typeStr3.ToLower();
                        childType.Add(typeStr3);
                        content = content.Remove(valueStart, valueEnd - valueStart + 1);
                    }
                    if (valueStart != -1)
                    {
                        string insertStr = string.Format("{0}{1}{2}", "{", i, "}");
                        content = content.Insert(valueStart, insertStr);
                    }
                }
                // Types and values are paired by position, and the loop stops at the shorter list.
                for (int i = 0; i < childType.Count && i < mainType.Count; i++)
                {
                    if (mainType[i] != null)
                    {
                        switch (mainType[i])
                        {
                            // For str, the extracted value itself is colored and replaces the
                            // parameter.
                            case "str":
                                parmArray[i] = ColorUtil.SetTextColor(childType[i], R2Color.kR);
                                continue;
                            // mapid and bodyid leave parmArray[i] as the raw parameter text, as do
                            // any unlisted types and ids that find no config.
                            case "mapid":
                                continue;
                            case "itemid":
                                // The item name is colored by quality through
                                // itemQualityFontColor[quality - 1], so quality 1 uses index 0;
                                // the "[-]" suffix closes that color tag.
                                R2CfgItem itemCfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(int.Parse(childType[i]));
                                if (itemCfg != null)
                                {
                                    string name = LanguageRead.TextById(itemCfg.lanNameID, new object[0]);
                                    parmArray[i] = Singleton<GameData>.Instance.itemQualityFontColor[((int) itemCfg.quality) - 1] + name + "[-]";
                                }
                                continue;
                            case "mercenaryid":
                                // Unlike the item and skill branches, the mercenary id is checked
                                // with ContainsKey before the lookup.
                                if (R2ConfigBase<int, R2CfgMercenary>.dataMap.ContainsKey(int.Parse(childType[i])))
                                {
                                    R2CfgMercenary cfgMercenary = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(int.Parse(childType[i]));
                                    if (cfgMercenary != null)
                                    {
                                        string name = LanguageRead.TextById(cfgMercenary.lanNameID, new object[0]);
                                        parmArray[i] = ColorUtil.SetTextColor(name, R2Color.kR) + "[-]";
                                    }
                                }
                                continue;
                            case "skillid":
                                R2CfgSkill cfgSkll = R2ConfigBase<int, R2CfgSkill>.dataMap.Get(int.Parse(childType[i]));
                                if (cfgSkll != null)
                                {
                                    string name = LanguageRead.TextById(cfgSkll.lanNameID, new object[0]);
                                    parmArray[i] = ColorUtil.SetTextColor(name, R2Color.kR) + "[-]";
                                }
                                continue;
                            case "bodyid":
                                continue;
                        }
                    }
                }
                // Second pass: the "{i}" placeholders inserted above are filled with the resolved
                // names, using the same parameter count.
                switch (paramCount)
                {
                    case 1:
                        msgContent = string.Format(content, parmArray[0]);
                        break;
                    case 2:
                        msgContent = string.Format(content, parmArray[0], parmArray[1]);
                        break;
                    case 3:
                        msgContent = string.Format(content, parmArray[0], parmArray[1], parmArray[2]);
                        break;
                    case 4:
                        msgContent = string.Format(content, new object[]
					{
						parmArray[0],
						parmArray[1],
						parmArray[2],
						parmArray[3]
					});
                        break;
                    case 5:
                        msgContent = string.Format(content, new object[]
					{
						parmArray[0],
						parmArray[1],
						parmArray[2],
						parmArray[3],
						parmArray[4]
					});
                        break;
                }
            }
            // The same final string goes both to the message UI and to the chat broadcast list.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMsgUI, new object[]
			{
				msgContent
			});
            Singleton<GameData>.Instance.chatData.AddChatBroadcastMsg(msgContent);
        }
    }

    /// <summary>
    /// Produces the "&lt;value&gt;" marker that the loop in ShowMsg later finds and replaces.
    /// </summary>
    private string SpliceString(string param)
    {
        string str = string.Format("<{0}>", param);
        return str;
    }
}
