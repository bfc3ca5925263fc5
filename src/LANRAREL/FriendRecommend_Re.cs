/*
 * Carries two vectors, one of GRoleInfo and one of GFriendPoint, written and read in that order.
 * Clone gives the copy its own vectors through each vector's Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendRecommend_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 44;
	
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo> recommends;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GFriendPoint> friendids;
	
	/// <summary>
	/// Reply type 44 to FriendRecommend, type 43.
	/// </summary>
	public FriendRecommend_Re() : base(PROTOCOL_TYPE, 102400, 1)
	{
		recommends = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>();
		friendids = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GFriendPoint>();
	}
	
	public override object Clone()
	{
		return new FriendRecommend_Re() { recommends = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>)recommends.Clone(), friendids = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GFriendPoint>)friendids.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(recommends);
		__os__.marshal(friendids);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Unlike in FriendList_Re, the two vectors here hold different element types, so reading
		// them in the wrong order would hand each one data shaped for the other. Each is filled in
		// place from the constructor's object.
		__os__.unmarshal(recommends);
		__os__.unmarshal(friendids);
		return __os__;
	}
}
}
}
