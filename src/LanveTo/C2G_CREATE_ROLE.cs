/*
 * Builds the role-creation request. The caller fills the public fields, then Write serializes them
 * in a fixed sequence into a ByteArray, and GetProtoID supplies the message ID 503 that tags it.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2G_CREATE_ROLE : IMsgWriter
    {
        //账户ID
        public string account;
        //角色名
        public string name;
        //职业
        public byte career;
        //性别
        public byte sex;
        public int tm;
        public string sn;
        //设备唯一码
        public string oID;
        //系统类型,ios,android.
        public string os;
        public string osVersion;
        //HD,SD
        public string pixel;
        //机型
        public string brand;
        //版本号
        public string cVersion;
        //服务商
        public string service;
        //网络类型
        public string network;
        //通行证号
        public string puid;
        //运营商ID
        public string channelid;
        //渠道标识
        public string channellbl;
        public C2G_CREATE_ROLE()
        {
            
        }

        /// <summary>
        /// Fields go out in exactly this order, and that order is the payload layout. Inserting,
        /// dropping or reordering a write changes the bytes the receiver parses.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteString(account);
            bytes.WriteString(name);
            // career and sex are each written as a single byte, so only values 0 to 255 fit.
            bytes.WriteByte(career);
            bytes.WriteByte(sex);
            bytes.WriteInt(tm);
            bytes.WriteString(sn);
            bytes.WriteString(oID);
            bytes.WriteString(os);
            bytes.WriteString(osVersion);
            bytes.WriteString(pixel);
            bytes.WriteString(brand);
            bytes.WriteString(cVersion);
            bytes.WriteString(service);
            bytes.WriteString(network);
            bytes.WriteString(puid);
            bytes.WriteString(channelid);
            bytes.WriteString(channellbl);
        }

        public short GetProtoID()
        {
            return 503;
        }
    }
}
