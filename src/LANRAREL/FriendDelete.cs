/*
 * Holds a single long role id, which is written and read as the whole body. Clone copies it.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendDelete : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 39;
	
	public long roleid;
	
	/// <summary>
	/// Request type 39; its reply is FriendDelete_Re, type 40.
	/// </summary>
	public FriendDelete() : base(PROTOCOL_TYPE, 32, 1)
	{
		roleid = 0;
	}
	
	public override object Clone()
	{
		return new FriendDelete() { roleid = roleid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// The wire layout matches FriendApply: the body is one long with no other fields.
		__os__.marshal(roleid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
