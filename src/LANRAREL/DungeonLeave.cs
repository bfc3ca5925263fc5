/*
 * Holds a single int dungeon id. marshal writes just that int and unmarshal reads it back, so the
 * body is one int.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonLeave : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 27;
	
	public int dungeonid;
	
	/// <summary>
	/// Request type 27; its reply is DungeonLeave_Re, type 28.
	/// </summary>
	public DungeonLeave() : base(PROTOCOL_TYPE, 32, 1)
	{
		dungeonid = 0;
	}
	
	public override object Clone()
	{
		// Copies the one value field; there are no nested objects to clone.
		return new DungeonLeave() { dungeonid = dungeonid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(dungeonid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dungeonid = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
