/*
 * Carries a long timestamp and two RpcDataVectors of GRoleInfo, friends then applylist, in that
 * order on the stream. Clone copies each vector through its own Clone, so the copy does not share
 * the lists with this instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendList_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 34;
	
	public long friend_timestamp;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo> friends;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo> applylist;
	
	/// <summary>
	/// Reply type 34 to FriendList, type 33.
	/// </summary>
	public FriendList_Re() : base(PROTOCOL_TYPE, 102400, 1)
	{
		friend_timestamp = 0;
		friends = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>();
		applylist = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>();
	}
	
	public override object Clone()
	{
		return new FriendList_Re() { friend_timestamp = friend_timestamp, friends = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>)friends.Clone(), applylist = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>)applylist.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(friend_timestamp);
		__os__.marshal(friends);
		__os__.marshal(applylist);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		friend_timestamp = __os__.unmarshal_long();
		// Both vectors are filled in place from the constructor's objects. The second vector's
		// data begins only after the first has been read, so swapping the two calls would put each
		// list into the other field.
		__os__.unmarshal(friends);
		__os__.unmarshal(applylist);
		return __os__;
	}
}
}
}
