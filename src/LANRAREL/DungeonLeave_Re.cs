/*
 * Holds an int result code and an int dungeon id, written and read in that order. Clone copies
 * both values directly.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonLeave_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 28;
	
	public int retcode;
	public int dungeonid;
	
	/// <summary>
	/// Reply type 28 to DungeonLeave, type 27.
	/// </summary>
	public DungeonLeave_Re() : base(PROTOCOL_TYPE, 32, 1)
	{
		retcode = 0;
		dungeonid = 0;
	}
	
	public override object Clone()
	{
		return new DungeonLeave_Re() { retcode = retcode, dungeonid = dungeonid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// Both fields are ints, so a reader that swapped them would still parse without error but
		// get the values crossed. The order here and in unmarshal must match.
		__os__.marshal(retcode);
		__os__.marshal(dungeonid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		dungeonid = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
