/*
 * Defines client request messages, each a class implementing IMsgWriter with two methods: Write
 * appends the message's public fields to a ByteArray, and GetProtoID returns the fixed short that
 * tags the message type. Callers set the public fields first and then call Write, since Write
 * reads them at that moment and keeps nothing. Within each Write the calls follow field
 * declaration order, so that order is the byte layout. Lists go out as a short count followed by
 * each element, and classes with an empty Write send no body beyond their ID. No two classes here
 * return the same ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LanveTo
{
  /// <summary>
  /// Sends no fields: Write appends nothing, so the request is its ID alone, as with every class
  /// below whose Write body is empty.
  /// </summary>
  public class C2W_CHARGE_DISCOUNT : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    /// <summary>
    /// The IDs do not follow the class order, which is alphabetical by name; 1076 here sits beside
    /// 1075 for C2W_CHARGE_INFO, so a message's ID cannot be inferred from its position in the
    /// file.
    /// </summary>
    public short GetProtoID()
    {
      return 1076;
    }
  }

  public class C2W_CHARGE_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1075;
    }
  }

  public class C2W_CHAT : IMsgWriter
  {
    /// <summary>
    /// Written as a single byte first, ahead of the text, so it takes the leading position of the
    /// body.
    /// </summary>
    public byte ctype;
    /// <summary>
    /// Handed straight to WriteString; its encoding and any length prefix are whatever
    /// ByteArray.WriteString produces.
    /// </summary>
    public string msg;
    /// <summary>
    /// Starts as an empty list so Write can read Count at once; if a caller assigns null,
    /// equips.Count throws NullReferenceException after ctype and msg have already been appended to
    /// the buffer.
    /// </summary>
    public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
    /// <summary>
    /// Written after the list, so its position in the body moves with the number and size of the
    /// equipment entries.
    /// </summary>
    public byte language;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(ctype);
      bytes.WriteString(msg);
      // The int Count is cast to short unchecked: up to 32767 entries the prefix matches the list,
      // but 40000 entries would give a prefix of -25536 while the loop still writes all 40000
      // elements.
      bytes.WriteShort((short)equips.Count);
      // Each INFO_EQUIP lays itself out into the same buffer through its own Write, so the entries
      // appear back to back in list order.
      for (int i = 0; i < equips.Count; ++i)
        equips[i].Write(bytes);
      bytes.WriteByte(language);
    }

    public short GetProtoID()
    {
      return 1050;
    }
  }

  public class C2W_CHECKIN_DO : IMsgWriter
  {
    /// <summary>
    /// The only field and the whole body; Write does no range check, so any byte value from 0 to
    /// 255 goes out unchanged.
    /// </summary>
    public byte opType;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(opType);
    }

    public short GetProtoID()
    {
      return 1082;
    }
  }

  public class C2W_CHECKIN_GET : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1081;
    }
  }

  public class C2W_CLIENT_LOADED : IMsgWriter
  {
    public byte ltype;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(ltype);
    }

    public short GetProtoID()
    {
      return 1002;
    }
  }

  public class C2W_COMPOSE : IMsgWriter
  {
    public short itemId;
    public int count;

    public void Write(ByteArray bytes)
    {
      // itemId is a short but count is an int, so the body is a short followed by an int; swapping
      // these two calls would change the layout even though the field set stays the same.
      bytes.WriteShort(itemId);
      bytes.WriteInt(count);
    }

    public short GetProtoID()
    {
      return 1063;
    }
  }

  public class C2W_COMPOSE_MERCENARY : IMsgWriter
  {
    public short itemId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(itemId);
    }

    public short GetProtoID()
    {
      return 1182;
    }
  }

  public class C2W_DAILY_TASK : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1086;
    }
  }

  public class C2W_DO_RATING : IMsgWriter
  {
    public byte ratetype;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(ratetype);
    }

    public short GetProtoID()
    {
      return 1152;
    }
  }

  public class C2W_DRAMA_UPDATE : IMsgWriter
  {
    /// <summary>
    /// This class, C2W_ELITE_CHALLENGE, C2W_GUILD_COPY_BUY and C2W_GUILD_COPY_INFO all send a lone
    /// short mapId, so only the ID returned by GetProtoID separates them.
    /// </summary>
    public short mapId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(mapId);
    }

    public short GetProtoID()
    {
      return 1093;
    }
  }

  public class C2W_ELITE_ADD_TIMES : IMsgWriter
  {
    public byte addType;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(addType);
    }

    public short GetProtoID()
    {
      return 1072;
    }
  }

  public class C2W_ELITE_CHALLENGE : IMsgWriter
  {
    public short mapId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(mapId);
    }

    public short GetProtoID()
    {
      return 1073;
    }
  }

  public class C2W_EQUIP_BAG : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1003;
    }
  }

  public class C2W_EQUIP_LOCK : IMsgWriter
  {
    /// <summary>
    /// GUID fields here and in the other EQUIP and GEM messages are int and go through WriteInt,
    /// whereas itemId fields are short and go through WriteShort.
    /// </summary>
    public int itemGuid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(itemGuid);
    }

    public short GetProtoID()
    {
      return 1009;
    }
  }

  public class C2W_EQUIP_OPEN_HOLE : IMsgWriter
  {
    public int itemGuid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(itemGuid);
    }

    public short GetProtoID()
    {
      return 1029;
    }
  }

  public class C2W_EQUIP_SEAL : IMsgWriter
  {
    public int itemGuid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(itemGuid);
    }

    public short GetProtoID()
    {
      return 1188;
    }
  }

  public class C2W_EQUIP_SELL : IMsgWriter
  {
    /// <summary>
    /// Initialized empty, so a request whose list was never filled still writes a count of zero and
    /// no elements.
    /// </summary>
    public List<int> upArray = new List<int>();

    public void Write(ByteArray bytes)
    {
      // Same count-then-elements layout as C2W_CHAT's equipment list, with each element a plain
      // WriteInt: three entries give the short 3 and then three ints, under the same short cast on
      // the count.
      bytes.WriteShort((short)upArray.Count);
      for (int i = 0; i < upArray.Count; ++i)
        bytes.WriteInt(upArray[i]);
    }

    public short GetProtoID()
    {
      return 1008;
    }
  }

  public class C2W_EXPGOLDRATE : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1211;
    }
  }

  public class C2W_FRIEND_ACCEPT : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1060;
    }
  }

  public class C2W_FRIEND_CLEAR_REQS : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1062;
    }
  }

  public class C2W_FRIEND_DELETE : IMsgWriter
  {
    /// <summary>
    /// A list here, unlike the single int pid in C2W_FRIEND_ACCEPT and C2W_FRIEND_REQUEST; an empty
    /// list sends a count of zero and nothing more.
    /// </summary>
    public List<int> pid = new List<int>();

    public void Write(ByteArray bytes)
    {
      // Subject to the same unchecked short cast as the other counts in this file.
      bytes.WriteShort((short)pid.Count);
      for (int i = 0; i < pid.Count; ++i)
        bytes.WriteInt(pid[i]);
    }

    public short GetProtoID()
    {
      return 1061;
    }
  }

  public class C2W_FRIEND_LIST : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1057;
    }
  }

  public class C2W_FRIEND_REQUEST : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1059;
    }
  }

  public class C2W_FRIEND_REQ_LIST : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1058;
    }
  }

  public class C2W_FRIEND_REQ_RECOMMEND_LIST : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1159;
    }
  }

  public class C2W_GEM_COMPOSE : IMsgWriter
  {
    public short itemId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(itemId);
    }

    public short GetProtoID()
    {
      return 1030;
    }
  }

  public class C2W_GEM_DECOMPOSE : IMsgWriter
  {
    public short itemId;
    public short num;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(itemId);
      // Both fields are short, itemId first then num; num is not checked, so zero or a negative
      // value is sent unchanged.
      bytes.WriteShort(num);
    }

    public short GetProtoID()
    {
      return 1031;
    }
  }

  public class C2W_GEM_OFF : IMsgWriter
  {
    /// <summary>
    /// C2W_GEM_ON below has the identical layout, int guid then short itemId, and differs only in
    /// the ID it returns, 1027 versus 1028 here, so the ID alone tells the two requests apart.
    /// </summary>
    public int itemGuid;
    public short itemId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(itemGuid);
      bytes.WriteShort(itemId);
    }

    public short GetProtoID()
    {
      return 1028;
    }
  }

  public class C2W_GEM_ON : IMsgWriter
  {
    public int itemGuid;
    public short itemId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(itemGuid);
      bytes.WriteShort(itemId);
    }

    public short GetProtoID()
    {
      return 1027;
    }
  }

  public class C2W_GROWTH_TASK : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1088;
    }
  }

  public class C2W_GROWTH_TASK_REWARD : IMsgWriter
  {
    public short taskId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(taskId);
    }

    public short GetProtoID()
    {
      return 1089;
    }
  }

  public class C2W_GUIDE_FTE_REPORT : IMsgWriter
  {
    public short fte;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(fte);
    }

    public short GetProtoID()
    {
      return 1085;
    }
  }

  public class C2W_GUIDE_REQ_PROGRESS : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1083;
    }
  }

  public class C2W_GUIDE_UPDATE_PROGRESS : IMsgWriter
  {
    public short guideId;
    public short stepId;

    public void Write(ByteArray bytes)
    {
      // guideId precedes stepId and both are shorts, so guide 3, step 2 goes out as the short 3
      // followed by the short 2.
      bytes.WriteShort(guideId);
      bytes.WriteShort(stepId);
    }

    public short GetProtoID()
    {
      return 1084;
    }
  }

  public class C2W_GUILD_BATTLE_RANK : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1141;
    }
  }

  public class C2W_GUILD_BATTLE_REQ_CHEER : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1154;
    }
  }

  public class C2W_GUILD_BATTLE_REQ_CUR_BRECORD : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1139;
    }
  }

  public class C2W_GUILD_BATTLE_REQ_TARGET_BRECORD : IMsgWriter
  {
    public short targetId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(targetId);
    }

    public short GetProtoID()
    {
      return 1140;
    }
  }

  public class C2W_GUILD_BATTLE_SIGNUP : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1137;
    }
  }

  public class C2W_GUILD_BOSSFIGHT_CHEER : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1134;
    }
  }

  public class C2W_GUILD_BUILDING_UPGRADE : IMsgWriter
  {
    public short id;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(id);
    }

    public short GetProtoID()
    {
      return 1119;
    }
  }

  public class C2W_GUILD_BULLETIN : IMsgWriter
  {
    public string content;

    public void Write(ByteArray bytes)
    {
      // The text is the entire body; nothing here limits its length before WriteString.
      bytes.WriteString(content);
    }

    public short GetProtoID()
    {
      return 1117;
    }
  }

  public class C2W_GUILD_COPY_BUY : IMsgWriter
  {
    public short mapId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(mapId);
    }

    public short GetProtoID()
    {
      return 1186;
    }
  }

  public class C2W_GUILD_COPY_CHALLENGE : IMsgWriter
  {
    public byte ikill;
    public short mapId;

    public void Write(ByteArray bytes)
    {
      // Mixed widths: the byte ikill is written before the short mapId, matching the field order.
      bytes.WriteByte(ikill);
      bytes.WriteShort(mapId);
    }

    public short GetProtoID()
    {
      return 1184;
    }
  }

  public class C2W_GUILD_COPY_INFO : IMsgWriter
  {
    public short mapId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(mapId);
    }

    public short GetProtoID()
    {
      return 1183;
    }
  }

  public class C2W_GUILD_COPY_MAP_LIST : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1187;
    }
  }

  public class C2W_GUILD_COPY_RANK : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1185;
    }
  }

  public class C2W_GUILD_CREATE : IMsgWriter
  {
    public string name;
    public byte flag;

    public void Write(ByteArray bytes)
    {
      // Name text first, then the flag byte; because the string leads, where the flag lands
      // depends on how WriteString encodes name.
      bytes.WriteString(name);
      bytes.WriteByte(flag);
    }

    public short GetProtoID()
    {
      return 1112;
    }
  }

  public class C2W_GUILD_DISMISS : IMsgWriter
  {
    /// <summary>
    /// Identifies the guild by a name string rather than by the int gid that C2W_GUILD_JOIN sends.
    /// </summary>
    public string guildName;

    public void Write(ByteArray bytes)
    {
      bytes.WriteString(guildName);
    }

    public short GetProtoID()
    {
      return 1116;
    }
  }

  public class C2W_GUILD_DONATE : IMsgWriter
  {
    public short id;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(id);
    }

    public short GetProtoID()
    {
      return 1126;
    }
  }

  public class C2W_GUILD_FIRE_MEMBER : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1122;
    }
  }

  public class C2W_GUILD_JOIN : IMsgWriter
  {
    public int gid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(gid);
    }

    public short GetProtoID()
    {
      return 1113;
    }
  }

  public class C2W_GUILD_JOIN_BOSS_FIGHT : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1132;
    }
  }

  public class C2W_GUILD_LEAVE : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1114;
    }
  }

  public class C2W_GUILD_MASTER_TRANSFER : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1123;
    }
  }

  public class C2W_GUILD_OFFICIAL_ASSIGN : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1120;
    }
  }

  public class C2W_GUILD_OFFICIAL_DISMISS : IMsgWriter
  {
    public int pid;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(pid);
    }

    public short GetProtoID()
    {
      return 1121;
    }
  }

  public class C2W_GUILD_REQ_BATTLE_STATE : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1155;
    }
  }

  public class C2W_GUILD_REQ_BATTLE_TREE : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1138;
    }
  }

  public class C2W_GUILD_REQ_BOSS_FIGHT_RANK : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1133;
    }
  }

  public class C2W_GUILD_REQ_BOSS_STATE : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1156;
    }
  }

  public class C2W_GUILD_REQ_BUILDING_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1131;
    }
  }

  public class C2W_GUILD_REQ_GREC : IMsgWriter
  {
    public int timestamp;

    public void Write(ByteArray bytes)
    {
      // The int timestamp goes out unchanged; its unit and origin are not fixed by this code.
      bytes.WriteInt(timestamp);
    }

    public short GetProtoID()
    {
      return 1206;
    }
  }

  public class C2W_GUILD_REQ_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1129;
    }
  }

  public class C2W_GUILD_REQ_LIST : IMsgWriter
  {
    /// <summary>
    /// A byte rather than a bool, so values other than 0 and 1 can also be sent.
    /// </summary>
    public byte refresh;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(refresh);
    }

    public short GetProtoID()
    {
      return 1115;
    }
  }

  public class C2W_GUILD_REQ_MEMBER_LIST : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1128;
    }
  }

  public class C2W_GUILD_REQ_SKILL_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1130;
    }
  }

  public class C2W_GUILD_SET_BTSCORE_LOWERBOUND : IMsgWriter
  {
    /// <summary>
    /// Written with WriteInt as the entire body; negative values are not rejected here.
    /// </summary>
    public int btScore;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(btScore);
    }

    public short GetProtoID()
    {
      return 1118;
    }
  }

  public class C2W_GUILD_SIGN_IN : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1125;
    }
  }

  public class C2W_GUILD_START_ACT : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1124;
    }
  }

  public class C2W_GUILD_UPGRADE_SKILL : IMsgWriter
  {
    public short gSkillId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(gSkillId);
    }

    public short GetProtoID()
    {
      return 1127;
    }
  }

  public class C2W_HEAVEN_FEATHER : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1175;
    }
  }

  public class C2W_HEAVEN_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1174;
    }
  }

  public class C2W_HELL_BUY : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1149;
    }
  }

  public class C2W_HELL_FIGHT : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1148;
    }
  }

  public class C2W_HELL_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1150;
    }
  }

  public class C2W_IDLE_RUSH : IMsgWriter
  {
    public byte rtype;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(rtype);
    }

    public short GetProtoID()
    {
      return 1013;
    }
  }

  public class C2W_INVITE_FRIEND : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1181;
    }
  }

  public class C2W_ITEM_BAG : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1004;
    }
  }

  public class C2W_KING_TASK : IMsgWriter
  {
    /// <summary>
    /// Same single-byte refresh body as C2W_GUILD_REQ_LIST but with ID 1209, so the two requests
    /// share a layout and differ only in ID.
    /// </summary>
    public byte refresh;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(refresh);
    }

    public short GetProtoID()
    {
      return 1209;
    }
  }

  public class C2W_KING_TASK_REWARD : IMsgWriter
  {
    public short taskId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(taskId);
    }

    public short GetProtoID()
    {
      return 1210;
    }
  }

  public class C2W_LIMIT_ACTIVITY : IMsgWriter
  {
    public short id;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(id);
    }

    public short GetProtoID()
    {
      return 1106;
    }
  }

  public class C2W_LIMIT_ACTIVITY_REWARD : IMsgWriter
  {
    public short id;
    public short subTaskId;

    public void Write(ByteArray bytes)
    {
      // id then subTaskId, both shorts; C2W_LIMIT_ACTIVITY sends only the id under ID 1106, while
      // this request adds subTaskId and uses 1107.
      bytes.WriteShort(id);
      bytes.WriteShort(subTaskId);
    }

    public short GetProtoID()
    {
      return 1107;
    }
  }

  public class C2W_LIVENESS_TASK_REWARD : IMsgWriter
  {
    public short taskId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteShort(taskId);
    }

    public short GetProtoID()
    {
      return 1087;
    }
  }

  public class C2W_LOTTERY_DRAW : IMsgWriter
  {
    public byte drawType;

    public void Write(ByteArray bytes)
    {
      bytes.WriteByte(drawType);
    }

    public short GetProtoID()
    {
      return 1094;
    }
  }

  public class C2W_LOTTERY_REQ_INFO : IMsgWriter
  {
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1095;
    }
  }

  public class C2W_MAIL_DELETE : IMsgWriter
  {
    public int mailId;
    public byte type;

    public void Write(ByteArray bytes)
    {
      // The int mailId comes before the byte type, so the body is an int then a byte;
      // C2W_MAIL_GETATTACHMENTS sends the same mailId alone.
      bytes.WriteInt(mailId);
      bytes.WriteByte(type);
    }

    public short GetProtoID()
    {
      return 1021;
    }
  }

  public class C2W_MAIL_GETATTACHMENTS : IMsgWriter
  {
    public int mailId;

    public void Write(ByteArray bytes)
    {
      bytes.WriteInt(mailId);
    }

    public short GetProtoID()
    {
      return 1023;
    }
  }

  public class C2W_MAIL_GETATTACHS_ON_ONECLICK : IMsgWriter
  {
    /// <summary>
    /// Carries no mail ID: the body is empty, unlike C2W_MAIL_GETATTACHMENTS, which names one mail
    /// by its int mailId.
    /// </summary>
    public void Write(ByteArray bytes)
    {
    }

    public short GetProtoID()
    {
      return 1090;
    }
  }
}
