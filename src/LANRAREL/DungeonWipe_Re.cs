/*
 * Carries an int result code, a GDungeon and a spirit pair of an int and a long. marshal and
 * unmarshal walk them in that order, and Clone gives the copy its own GDungeon through
 * GDungeon.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonWipe_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 30;
	
	public int retcode;
	public LANRAREL.Realm.Data.GDungeon dungeon;
	public int spirit;
	public long last_update_spirit_time;
	
	/// <summary>
	/// Reply type 30 to DungeonWipe, type 29.
	/// </summary>
	public DungeonWipe_Re() : base(PROTOCOL_TYPE, 40960, 1)
	{
		retcode = 0;
		dungeon = new LANRAREL.Realm.Data.GDungeon();
		spirit = 0;
		last_update_spirit_time = 0;
	}
	
	public override object Clone()
	{
		return new DungeonWipe_Re() { retcode = retcode, dungeon = (LANRAREL.Realm.Data.GDungeon)dungeon.Clone(), spirit = spirit, last_update_spirit_time = last_update_spirit_time };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(dungeon);
		__os__.marshal(spirit);
		__os__.marshal(last_update_spirit_time);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		// Unmarshals into the GDungeon from the constructor rather than a new one, so that field
		// must be set before this runs. The fields after it are read only after the nested
		// GDungeon has consumed its own part of the stream.
		__os__.unmarshal(dungeon);
		spirit = __os__.unmarshal_int();
		last_update_spirit_time = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
