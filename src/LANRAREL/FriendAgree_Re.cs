/*
 * Carries an int result code, a GRoleInfo and a long timestamp. The nested GRoleInfo sits between
 * the two scalars on the stream, and Clone copies it through GRoleInfo.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendAgree_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 38;
	
	public int retcode;
	public LANRAREL.Realm.Data.GRoleInfo friend;
	public long friend_timestamp;
	
	/// <summary>
	/// Reply type 38 to FriendAgree, type 37.
	/// </summary>
	public FriendAgree_Re() : base(PROTOCOL_TYPE, 1280, 1)
	{
		retcode = 0;
		friend = new LANRAREL.Realm.Data.GRoleInfo();
		friend_timestamp = 0;
	}
	
	public override object Clone()
	{
		return new FriendAgree_Re() { retcode = retcode, friend = (LANRAREL.Realm.Data.GRoleInfo)friend.Clone(), friend_timestamp = friend_timestamp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(friend);
		__os__.marshal(friend_timestamp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		// Fills the friend object the constructor made, in place, and then reads the timestamp
		// that follows it on the stream.
		__os__.unmarshal(friend);
		friend_timestamp = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
