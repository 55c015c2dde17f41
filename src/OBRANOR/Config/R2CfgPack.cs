/*
 * Defines one R2CfgPack row for protobuf-net: iID, then four strings, then only int fields through
 * member 19.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgPack : R2ConfigBase<int, R2CfgPack>
    {
        /// <summary>
        /// The row has no list members, so every field loads as a plain int or as a string that can
        /// be null.
        /// </summary>
        [ProtoMember(1)]
        public int iID;
        [ProtoMember(2)]
        public string strName;
        [ProtoMember(3)]
        public string strDes;
        [ProtoMember(4)]
        public string strText;
        [ProtoMember(5)]
        public string strIcon;
        [ProtoMember(6)]
        public int iParts;
        [ProtoMember(7)]
        public int iLevel;
        [ProtoMember(8)]
        public int iTime;
        [ProtoMember(9)]
        public int iWay;
        [ProtoMember(10)]
        public int iUnlock;
        [ProtoMember(11)]
        public int iEffect;
        [ProtoMember(12)]
        public int iNumber;
        /// <summary>
        /// The compose, level-up and decompose fields sit in adjacent int members 13 to 19, grouped
        /// by name prefix.
        /// </summary>
        [ProtoMember(13)]
        public int iCompose;
        [ProtoMember(14)]
        public int iComposeNumber;
        [ProtoMember(15)]
        public int iLevelup;
        [ProtoMember(16)]
        public int iLevelupLimit;
        [ProtoMember(17)]
        public int iDecompose;
        [ProtoMember(18)]
        public int iDecomposeLevel;
        [ProtoMember(19)]
        public int iDecomposeNumber;
    }
}
