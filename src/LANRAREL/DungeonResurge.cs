/*
 * Has no fields, so marshal and unmarshal return the stream untouched and the message carries no
 * body data. Clone just makes a new instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonResurge : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 31;
	
	/// <summary>
	/// Request type 31; its reply is DungeonResurge_Re, type 32.
	/// </summary>
	public DungeonResurge() : base(PROTOCOL_TYPE, 16, 1)
	{
	}
	
	public override object Clone()
	{
		DungeonResurge __instance__ = new DungeonResurge();
		return __instance__;
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// Nothing is written; the stream is returned exactly as it was passed in.
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		return __os__;
	}
}
}
}
