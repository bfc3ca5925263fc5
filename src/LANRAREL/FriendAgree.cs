/*
 * Holds a long role id and an int agree value, written long first and then int, and read back the
 * same way. Clone copies both.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendAgree : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 37;
	
	public long roleid;
	public int agree;
	
	/// <summary>
	/// Request type 37; its reply is FriendAgree_Re, type 38.
	/// </summary>
	public FriendAgree() : base(PROTOCOL_TYPE, 32, 1)
	{
		roleid = 0;
		agree = 0;
	}
	
	public override object Clone()
	{
		return new FriendAgree() { roleid = roleid, agree = agree };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(agree);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Reads roleid as a long before agree as an int, mirroring marshal; reading the int first
		// would misalign every value.
		roleid = __os__.unmarshal_long();
		agree = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
