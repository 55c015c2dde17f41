/*
 * Holds one R2CfgHotResource row for protobuf-net: two string fields with an int on each side.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgHotResource : R2ConfigBase<int, R2CfgHotResource>
    {
        [ProtoMember(1)]
        public int ResID;
        [ProtoMember(2)]
        public string ResName;
        [ProtoMember(3)]
        public string ResFolder;
        /// <summary>
        /// This field is an int, so values other than 0 and 1 load without error.
        /// </summary>
        [ProtoMember(4)]
        public int NeedHotUpdate;
    }
}
