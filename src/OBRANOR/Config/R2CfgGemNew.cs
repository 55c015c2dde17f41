/*
 * Protobuf config row that pairs itemID with the list bodyId, serialized as tagged fields 1 and 2.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgGemNew : R2ConfigBase<int, R2CfgGemNew>
    {
        [ProtoMember(1)] public int itemID;
        [ProtoMember(2)] public List<int> bodyId;

        public R2CfgGemNew()
        { }
    }
}
