/*
 * Declares more protobuf-net table contracts on R2ConfigBase: two string-keyed tables of id and
 * value text (R2cfgCommon, R2cfgLantype) and four int-keyed ones. Each loads from Data/<class
 * name> through R2ConfigBase like the other tables.
 */
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2cfgCommon: R2ConfigBase<string, R2cfgCommon>{
		[ProtoMember(1)]
		public string id; //ID
		[ProtoMember(2)]
		public string value; //value
	}

    [ProtoContract]
	public class R2cfgLantype: R2ConfigBase<string, R2cfgLantype>{
		[ProtoMember(1)]
		public string id; //ID
		[ProtoMember(2)]
		public string value; //value
		[ProtoMember(3)]
		public string Mailvalue; //Mailvalue
		[ProtoMember(4)]
		public string messageValue; //messageValue
		[ProtoMember(5)]
		public string LanTexValue; //LanTexValue
		[ProtoMember(6)]
		public string Font; //Font
	}

    /// <summary>
    /// RandomNameDE puts GivenName at tag 4, while the two name tables below put FirstName at tag 2
    /// and shift MaleName and FemaleName to 3 and 4, so their data files are not interchangeable.
    /// </summary>
    [ProtoContract]
	public class RandomNameDE: R2ConfigBase<int, RandomNameDE>{
		[ProtoMember(1)]
		public int NameID; //NameID
		[ProtoMember(2)]
		public string MaleName; //MaleName
		[ProtoMember(3)]
		public string FemaleName; //FemaleName
		[ProtoMember(4)]
		public string GivenName; //GivenName
	}

    [ProtoContract]
	public class RandomNameFRESPT: R2ConfigBase<int, RandomNameFRESPT>{
		[ProtoMember(1)]
		public int NameID; //NameID
		[ProtoMember(2)]
		public string FirstName; //FirstName
		[ProtoMember(3)]
		public string MaleName; //MaleName
		[ProtoMember(4)]
		public string FemaleName; //FemaleName
	}

    [ProtoContract]
	public class RandomNameRU: R2ConfigBase<int, RandomNameRU>{
		[ProtoMember(1)]
		public int NameID; //NameID
		[ProtoMember(2)]
		public string FirstName; //FirstName
		[ProtoMember(3)]
		public string MaleName; //MaleName
		[ProtoMember(4)]
		public string FemaleName; //FemaleName
	}

    [ProtoContract]
	public class ResPreLoad: R2ConfigBase<int, ResPreLoad>{
		[ProtoMember(1)]
		public int ResId; //ResId
		[ProtoMember(2)]
		public string path; //path
		[ProtoMember(3)]
		public int type; //type
	}
}
