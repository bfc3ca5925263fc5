/*
 * Holds a dungeon id, a region id, a spirit value and a long spirit timestamp, written and read in
 * that order. Clone copies the four values.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonWipe : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 29;
	
	public int dungeonid;
	public int regionid;
	public int spirit;
	public long last_update_spirit_time;
	
	/// <summary>
	/// Request type 29; its reply is DungeonWipe_Re, type 30.
	/// </summary>
	public DungeonWipe() : base(PROTOCOL_TYPE, 64, 1)
	{
		dungeonid = 0;
		regionid = 0;
		spirit = 0;
		last_update_spirit_time = 0;
	}
	
	public override object Clone()
	{
		return new DungeonWipe() { dungeonid = dungeonid, regionid = regionid, spirit = spirit, last_update_spirit_time = last_update_spirit_time };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// dungeonid precedes regionid here, while DungeonEnter writes regionid first. Each class
		// only has to stay consistent with its own unmarshal, not with the other class.
		__os__.marshal(dungeonid);
		__os__.marshal(regionid);
		__os__.marshal(spirit);
		__os__.marshal(last_update_spirit_time);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dungeonid = __os__.unmarshal_int();
		regionid = __os__.unmarshal_int();
		spirit = __os__.unmarshal_int();
		// The timestamp is read with unmarshal_long to match the long written by marshal.
		last_update_spirit_time = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
