/*
 * Holds one R2CfgLuckNine row with seven string lists, day1 to day7, under separate protobuf-net
 * numbers 3 to 9.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgLuckNine : R2ConfigBase<int, R2CfgLuckNine>
    {
        [ProtoMember(1)]
        public int rank;
        [ProtoMember(2)]
        public int minimums;
        /// <summary>
        /// The days are fixed fields rather than one list, so code has to pick each day by its
        /// field name.
        /// </summary>
        [ProtoMember(3)]
        public List<string> day1;
        [ProtoMember(4)]
        public List<string> day2;
        [ProtoMember(5)]
        public List<string> day3;
        [ProtoMember(6)]
        public List<string> day4;
        [ProtoMember(7)]
        public List<string> day5;
        [ProtoMember(8)]
        public List<string> day6;
        [ProtoMember(9)]
        public List<string> day7;
        [ProtoMember(10)]
        public string lanNameID;
    }
}
