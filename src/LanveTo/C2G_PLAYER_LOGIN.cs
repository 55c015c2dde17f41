/*
 * Login request. The caller sets the public fields, Write serializes them in order into a
 * ByteArray, and GetProtoID tags the message as 502.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2G_PLAYER_LOGIN : IMsgWriter
    {
        //账户ID
        public string account;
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
        //渠道标识
        public string channellbl;
        //运营商ID
        public string channelid;
        //serverId
        public short serverId;

        public C2G_PLAYER_LOGIN()
        {
            
        }

        /// <summary>
        /// The order of the writes, not the order the fields are declared in, defines the layout.
        /// Here channelid is written before channellbl, although it is declared after it.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteString(account);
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
            // serverId is the only short and is written last, after all the strings. Its value
            // must fit the signed 16-bit range.
            bytes.WriteShort(serverId);
        }

        public short GetProtoID()
        {
            return 502;
        }
    }
}
