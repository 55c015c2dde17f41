/*
 * Defines network message records that each copy a fixed sequence of fields to or from a
 * ByteArray. Read takes fields in a set order and Write emits them in that same order, so the two
 * methods must stay in lockstep or every later field on the wire shifts. Each class reports a
 * constant protocol ID through GetProtoID. INFO_SHOP_ITEM nests INFO_ATTR records behind a count
 * prefix, and W2C_ACCOUNT_INFO implements only reading.
 */
using System;
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// One mercenary entry: a short ID followed by four single-byte fields, in the order Read and
    /// Write use on the wire.
    /// </summary>
    public class INFO_MERCENARY : IMsgReader, IMsgWriter
    {
        public short mercenaryId;
        public byte from;
        public byte curStar;
        public byte strenLv;
        public byte inSlot;
        public INFO_MERCENARY( ) {}
        /// <summary>
        /// Consumes fields from wherever bytes currently stands, so the caller must have it
        /// positioned at the start of this record; anything after it in the same buffer begins
        /// right where this record ends.
        /// </summary>
        public void Read( ByteArray bytes )
        {
            mercenaryId = bytes.ReadShort();
            from = bytes.ReadByte();
            curStar = bytes.ReadByte();
            strenLv = bytes.ReadByte();
            inSlot = bytes.ReadByte();
        }
        public void Write( ByteArray bytes )
        {
            bytes.WriteShort(mercenaryId);
            bytes.WriteByte(from);
            bytes.WriteByte(curStar);
            bytes.WriteByte(strenLv);
            bytes.WriteByte(inSlot);
        }
        /// <summary>
        /// Returns a fixed number rather than one derived from the instance, so every
        /// INFO_MERCENARY reports the same ID.
        /// </summary>
        public short GetProtoID()
        {
            return 10021;
        }
    }
    public class INFO_MINE_ROB_REC : IMsgReader, IMsgWriter
    {
        public byte rs;         //抢矿结果
        public Int32 robTime;   //时间
        public byte mineType;   //矿的类型：1金矿，2宝石矿
        public Int32 mineNum;   //数量
        public Int32 pid;       //玩家ID
        public short lv;        //玩家等级
        public byte career;     //职业类型
        public string name;     //名称
        public byte sex;        //性别 1男，2女
        public Int32 btScore;   //战力
        public byte regenerateLv;   //転生等級 轉生裝備
        public INFO_MINE_ROB_REC( ) {}
        /// <summary>
        /// The name string sits between career and sex, so its encoded length decides where sex,
        /// btScore and regenerateLv begin; if the two ends encode strings differently, those last
        /// three fields misalign.
        /// </summary>
        public void Read( ByteArray bytes )
        {
            rs = bytes.ReadByte();
            robTime = bytes.ReadInt();
            mineType = bytes.ReadByte();
            mineNum = bytes.ReadInt();
            pid = bytes.ReadInt();
            lv = bytes.ReadShort();
            career = bytes.ReadByte();
            name = bytes.ReadString();
            sex = bytes.ReadByte();
            btScore = bytes.ReadInt();
            regenerateLv = bytes.ReadByte();
        }

        /// <summary>
        /// Mirrors Read field for field; adding a field here needs the same insertion at the same
        /// position in Read.
        /// </summary>
        public void Write( ByteArray bytes )
        {
            bytes.WriteByte(rs);
            bytes.WriteInt(robTime);
            bytes.WriteByte(mineType);
            bytes.WriteInt(mineNum);
            bytes.WriteInt(pid);
            bytes.WriteShort(lv);
            bytes.WriteByte(career);
            bytes.WriteString(name);
            bytes.WriteByte(sex);
            bytes.WriteInt(btScore);
            bytes.WriteByte(regenerateLv);
        }
        public short GetProtoID()
        {
            return 10065;
        }
    }
    
    public class INFO_RANK_ITEM : IMsgReader, IMsgWriter
    {
        public Int32 pid;       //玩家ID
        public byte rid;
        public byte career;     //玩家职业
        public byte hero;       //英雄
        public string name;     //玩家名称 
        public byte sex;        //玩家性别
        public string gName;    //军团名称
        public Int16 lv;        //玩家等级
        /// <summary>
        /// The only 64-bit field in this record; both sides use the Int64 calls for it, while pid
        /// uses the 32-bit ones.
        /// </summary>
        public Int64 mainVal;   //显示数值
        public string sign;    //签名
        public byte regenerateLv;//転生等級 轉生裝備
        public INFO_RANK_ITEM( ) {}
        /// <summary>
        /// Three strings (name, gName, sign) are interleaved with fixed-width fields, so the
        /// position of each field after a string depends on that string's encoded length.
        /// </summary>
        public void Read( ByteArray bytes )
        {
            pid = bytes.ReadInt();
            rid = bytes.ReadByte();
            career = bytes.ReadByte();
            hero = bytes.ReadByte();
            name = bytes.ReadString();
            sex = bytes.ReadByte();
            gName = bytes.ReadString();
            lv = bytes.ReadShort();
            mainVal = bytes.ReadInt64();
            sign = bytes.ReadString();
            regenerateLv = bytes.ReadByte();
        }

        public void Write( ByteArray bytes )
        {
            bytes.WriteInt(pid);
            bytes.WriteByte(rid);
            bytes.WriteByte(career);
            bytes.WriteByte(hero);
            bytes.WriteString(name);
            bytes.WriteByte(sex);
            bytes.WriteString(gName);
            bytes.WriteShort(lv);
            bytes.WriteInt64(mainVal);
            bytes.WriteString(sign);
            bytes.WriteByte(regenerateLv);
        }
        public short GetProtoID()
        {
            return 10023;
        }
    }
    public class INFO_SHOP_ITEM : IMsgReader, IMsgWriter
    {
        public Int16 itemId;    //类型
        public Int32 num;       //数量
        public byte moneyType;  //购买方式
        public Int32 money;     //购买价格
        public byte off;        //折扣，10为原价
        /// <summary>
        /// Read only appends to this list, so decoding into a freshly constructed instance yields
        /// exactly the received entries.
        /// </summary>
        public List<INFO_ATTR> rdmAttrs = new List<INFO_ATTR>(); //只有装备属性才会存在，一个格子只有一个装备，这个属性只有一个而已
        public byte buyTimes;  //购买次数限制
        public byte vip;       //购买时VIP限制
        public byte hadBuyTimes;//已经购买的次数
        public byte duration;  //持续时间天数 0为永久
        public byte nextBuyDay;//距离下次购买天数 0为立刻可购买
        public byte subType;   //子类型 针对装备有用 0为默认无类型
        public INFO_SHOP_ITEM( ) {}
        public void Read( ByteArray bytes )
        {
            itemId = bytes.ReadShort();
            num = bytes.ReadInt();
            moneyType = bytes.ReadByte();
            money = bytes.ReadInt();
            off = bytes.ReadByte();
            // A 16-bit count precedes the nested INFO_ATTR records. For example, a count of 2
            // makes the loop call INFO_ATTR.Read twice before buyTimes is read. A count of 0 or
            // less reads no attributes.
            Int16 nAttrsCnt = bytes.ReadShort();
            for(Int16 i=0;i<nAttrsCnt;i++){
                INFO_ATTR attr = new INFO_ATTR();
                attr.Read(bytes);
                rdmAttrs.Add(attr);
            }
            buyTimes = bytes.ReadByte();
            vip = bytes.ReadByte();
            hadBuyTimes = bytes.ReadByte();
            duration = bytes.ReadByte();
            nextBuyDay = bytes.ReadByte();
            subType = bytes.ReadByte();
        }
        public void Write( ByteArray bytes )
        {
            bytes.WriteShort(itemId);
            bytes.WriteInt(num);
            bytes.WriteByte(moneyType);
            bytes.WriteInt(money);
            bytes.WriteByte(off);
            // Writes the list length as the Int16 prefix that Read expects, then each attribute in
            // list order, so the order of entries survives a round trip.
            bytes.WriteShort((Int16)rdmAttrs.Count);
            for(int i=0;i<rdmAttrs.Count;i++){
                rdmAttrs[i].Write(bytes);
            }
            bytes.WriteByte(buyTimes);
            bytes.WriteByte(vip);
            bytes.WriteByte(hadBuyTimes);
            bytes.WriteByte(duration);
            bytes.WriteByte(nextBuyDay);
            bytes.WriteByte(subType);
        }
        public short GetProtoID()
        {
            return 10030;
        }
    }
    public class INFO_SUITSHARD_ROBTARGET : IMsgReader, IMsgWriter
    {
        public  byte tid;       //目标编号
        public string  name;    //玩家名称
        public byte career;     //职业类型
        public byte sex;        //性别 1男，2女
        public Int16 lv;        //玩家等级
        public Int32 btScore;   //战力
        public byte isRobot;    //是否机器人
        public Int32 pid;       //玩家ID
        public byte regenerateLv;//転生等級 轉生裝備
        public INFO_SUITSHARD_ROBTARGET( ) {}
        /// <summary>
        /// pid comes after isRobot here rather than near the front as in the other player records,
        /// so these classes cannot share a common layout.
        /// </summary>
        public void Read( ByteArray bytes )
        {
            tid = bytes.ReadByte();
            name = bytes.ReadString();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            lv = bytes.ReadShort();
            btScore = bytes.ReadInt();
            isRobot = bytes.ReadByte();
            pid = bytes.ReadInt();
            regenerateLv = bytes.ReadByte();
        }
        public void Write( ByteArray bytes )
        {
            bytes.WriteByte(tid);
            bytes.WriteString(name);
            bytes.WriteByte(career);
            bytes.WriteByte(sex);
            bytes.WriteShort(lv);
            bytes.WriteInt(btScore);
            bytes.WriteByte(isRobot);
            bytes.WriteInt(pid);
            bytes.WriteByte(regenerateLv);
        }
        public short GetProtoID()
        {
            return 10051;
        }
    }
    /// <summary>
    /// Server-to-client account snapshot; it implements only IMsgReader, so this class provides no
    /// Write.
    /// </summary>
    public class W2C_ACCOUNT_INFO : IMsgReader
    {
        public int tmServer;
        public int accId;                       //账号ID
        public string roleName;                 //角色名称
        public byte career;                     //职业
        public byte sex;                        //性别
        public byte viplv;                      //VIP等级
        public int vipexp;                      //VIP经验
        public Int16 curMapId;                  //当前地图ID 
        public Int16 maxMapId;                   //最大经历过的地图ID
        public Int16 maxStay;                   //已经通过的最大关卡数
        public Int16 lv;                        //等级
        public Int64 expr;                      //经验
        /// <summary>
        /// gold and melt get zero initializers, but Read overwrites both, so these defaults only
        /// show before a message has been decoded.
        /// </summary>
        public Int64 gold = 0;                        //金钱
        public int diamond;                     //钻石
        public int melt = 0;                          //碎片
        public int honor;                       //荣誉值
        public int prestige;                    //声望值
        public int guildGold;                   //军团贡献
        public int guildId;                     //军团编号
        public string guildName;                //军团名称 
        public Int16 gemLuck;                    //宝石幸运值
        public Int16 skillExpr;                  //技能经验
        public string sign;                     //签名
        public int serverid;                    //服务器ID
        public int totalPay;                    //充值总钻石数
        public int online;                      //是否在线
        public int hellCoin;                    //地狱币
        public int firstPayDouble;              //首次充值双倍领取剩余时间
        public byte regenerateLv;               //転生等級 轉生裝備
        public W2C_ACCOUNT_INFO( ) {}

        /// <summary>
        /// Reads 29 fields strictly in sequence. expr and gold use the 64-bit reader, while the
        /// other numbers use 16- or 32-bit reads. The three strings (roleName, guildName, sign)
        /// shift everything after them by their encoded length.
        /// </summary>
        public void Read( ByteArray bytes )
        {
            tmServer = bytes.ReadInt();
            accId = bytes.ReadInt();
            roleName = bytes.ReadString();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            viplv = bytes.ReadByte();
            vipexp = bytes.ReadInt();
            curMapId = bytes.ReadShort();
            maxMapId = bytes.ReadShort();
            maxStay = bytes.ReadShort();
            lv = bytes.ReadShort();
            expr = (Int64)bytes.ReadInt64();
            gold = (Int64)bytes.ReadInt64();
            diamond = bytes.ReadInt();
            melt = bytes.ReadInt();             //碎片
            honor = bytes.ReadInt();            //荣誉值
            prestige = bytes.ReadInt();         //声望
            guildGold = bytes.ReadInt();        //军团贡献
            guildId = bytes.ReadInt();          //军团编号
            guildName = bytes.ReadString();     //军团名称
            gemLuck = bytes.ReadShort();        //宝石幸运度
            skillExpr = bytes.ReadShort();      //技能经验
            sign = bytes.ReadString();          //签名
            serverid = bytes.ReadInt();         //服务器ID
            totalPay = bytes.ReadInt();         //总充值钻石数
            online = bytes.ReadInt();         //是否在线
            hellCoin = bytes.ReadInt();         //地狱币
            firstPayDouble = bytes.ReadInt();   //首次充值双倍领取剩余时间
            regenerateLv = bytes.ReadByte();    //転生等級 轉生裝備
        }
        /// <summary>
        /// Constant ID, the same for every instance of this message.
        /// </summary>
        public short GetProtoID(){
            return 4005;
        }
    }
}
