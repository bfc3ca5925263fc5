/*
 * Request protocol type 35 holds a single role id, which marshal writes and unmarshal reads back
 * as a long.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendApply : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 35;
	
	public long roleid;
	
	/// <summary>
	/// Request type 35; its reply is FriendApply_Re, type 36.
	/// </summary>
	public FriendApply() : base(PROTOCOL_TYPE, 32, 1)
	{
		roleid = 0;
	}
	
	public override object Clone()
	{
		return new FriendApply() { roleid = roleid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// The payload is just this long, and unmarshal must read it the same way, or
		// ProtocolDecoder rejects the frame for leftover bytes.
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
