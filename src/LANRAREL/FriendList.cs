/*
 * Has no fields, so marshal and unmarshal leave the stream as given and the message has an empty
 * body. Clone only makes a new instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendList : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 33;
	
	/// <summary>
	/// Request type 33; its reply is FriendList_Re, type 34.
	/// </summary>
	public FriendList() : base(PROTOCOL_TYPE, 16, 1)
	{
	}
	
	public override object Clone()
	{
		FriendList __instance__ = new FriendList();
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
