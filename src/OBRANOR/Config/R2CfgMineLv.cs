/*
 * Protobuf config row that holds mineLv and expr as tagged fields 1 and 2.
 */
using ProtoBuf;
using UnityEngine;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgMineLv : R2ConfigBase<int, R2CfgMineLv>
    {
        [ProtoMember(1)] public int mineLv;
        [ProtoMember(2)] public int expr;

        public R2CfgMineLv()
        { }
    }
}
