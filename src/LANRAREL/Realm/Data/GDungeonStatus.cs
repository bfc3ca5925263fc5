/*
 * Holds a dungeon id and an int status, marshalled as two ints in that order and read back in the
 * same order; Clone copies both values.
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
/// <summary>
/// A dungeon the role has cleared, and its stars, a bit each.
/// </summary>
public class GDungeonStatus : LANRAREL.Marshal.IMarshal
{
	public int dungeonid;
	public int status;
	
	public GDungeonStatus()
	{
		dungeonid = 0;
		status = 0;
	}
	
	public object Clone()
	{
		return new GDungeonStatus() { dungeonid = dungeonid, status = status };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(dungeonid);
		__os__.marshal(status);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dungeonid = __os__.unmarshal_int();
		// Both fields are plain ints, so swapping these two reads would silently exchange
		// dungeonid and status.
		status = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
