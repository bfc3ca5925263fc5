/*
 * Holds an int result code followed by two longs, a role id and a timestamp. All are value types,
 * so Clone copies them directly.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendDelete_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 40;
	
	public int retcode;
	public long roleid;
	public long friend_timestamp;
	
	/// <summary>
	/// Reply type 40 to FriendDelete, type 39.
	/// </summary>
	public FriendDelete_Re() : base(PROTOCOL_TYPE, 64, 1)
	{
		retcode = 0;
		roleid = 0;
		friend_timestamp = 0;
	}
	
	public override object Clone()
	{
		return new FriendDelete_Re() { retcode = retcode, roleid = roleid, friend_timestamp = friend_timestamp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(roleid);
		__os__.marshal(friend_timestamp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Reads int, long, long in the order marshal wrote them. A width mismatch on roleid would
		// shift the timestamp read that follows.
		retcode = __os__.unmarshal_int();
		roleid = __os__.unmarshal_long();
		friend_timestamp = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
