/*
 * Has no fields, so marshal writes nothing and unmarshal reads nothing. Clone just creates a fresh
 * instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendRecommend : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 43;
	
	/// <summary>
	/// Request type 43; its reply is FriendRecommend_Re, type 44.
	/// </summary>
	public FriendRecommend() : base(PROTOCOL_TYPE, 16, 1)
	{
	}
	
	public override object Clone()
	{
		FriendRecommend __instance__ = new FriendRecommend();
		return __instance__;
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		return __os__;
	}
}
}
}
