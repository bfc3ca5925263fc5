/*
 * Pairs a role id with a friend-point count; marshal writes the long and then the int, and
 * unmarshal reads them in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
namespace Data
{
public class GFriendPoint : LANRAREL.Marshal.IMarshal
{
	public long roleid;
	public int friendpoint;
	
	public GFriendPoint()
	{
		roleid = 0;
		friendpoint = 0;
	}
	
	public object Clone()
	{
		return new GFriendPoint() { roleid = roleid, friendpoint = friendpoint };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(friendpoint);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// This has to be unmarshal_long, to match the long that marshal writes; reading an int
		// here would shift every later value.
		roleid = __os__.unmarshal_long();
		friendpoint = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
