/*
 * Holds a long role id and a string name, written and read in that order. The name starts as an
 * empty string rather than null.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendFind : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 41;
	
	public long roleid;
	public string rolename;
	
	/// <summary>
	/// Request type 41; its reply is FriendFind_Re, type 42.
	/// </summary>
	public FriendFind() : base(PROTOCOL_TYPE, 256, 1)
	{
		roleid = 0;
		rolename = string.Empty;
	}
	
	public override object Clone()
	{
		// rolename.Clone() would throw if rolename were null, so the empty default from the
		// constructor keeps Clone usable on a fresh instance.
		return new FriendFind() { roleid = roleid, rolename = (string)rolename.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
