/*
 * Holds one R2CfgMapContainer row for protobuf-net, in which background, mapList and rLvReq are
 * mirrored by elite fields at members 7 to 9.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMapContainer : R2ConfigBase<int, R2CfgMapContainer>
	{
		[ProtoMember (1)]
		public int containerId;
		[ProtoMember (2)]
		public string lanNameID;
		[ProtoMember (3)]
		public string background;
		[ProtoMember (4)]
		public int index;
        [ProtoMember(5)]
        public List<int> mapList;
        [ProtoMember(6)]
        public int rLvReq;
        [ProtoMember(7)]
        public string eliteBackground;
        /// <summary>
        /// mapList and eliteMapList are separate int lists, and either can load as null when it was
        /// empty.
        /// </summary>
        [ProtoMember(8)]
        public List<int> eliteMapList;
        [ProtoMember(9)]
        public int eliteRLvReq;
    }
}
