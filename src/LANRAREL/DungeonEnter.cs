/*
 * Bundles a GTeam, a GRoleInfo and four scalar values into one message. Clone copies it field by
 * field. marshal and unmarshal walk the fields in the same order, so a stream written by one is
 * read back by the other.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonEnter : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 25;
	
	public LANRAREL.Realm.Data.GTeam team;
	public LANRAREL.Realm.Data.GRoleInfo partner;
	public int regionid;
	public int dungeonid;
	public int spirit;
	public long last_update_spirit_time;
	
	/// <summary>
	/// Request type 25; its reply is DungeonEnter_Re, type 26.
	/// </summary>
	public DungeonEnter() : base(PROTOCOL_TYPE, 2048, 1)
	{
		team = new LANRAREL.Realm.Data.GTeam();
		partner = new LANRAREL.Realm.Data.GRoleInfo();
		regionid = 0;
		dungeonid = 0;
		spirit = 0;
		last_update_spirit_time = 0;
	}
	
	public override object Clone()
	{
		// Calls Clone on team and partner so the copy holds its own nested objects rather than
		// references shared with this instance.
		return new DungeonEnter() { team = (LANRAREL.Realm.Data.GTeam)team.Clone(), partner = (LANRAREL.Realm.Data.GRoleInfo)partner.Clone(), regionid = regionid, dungeonid = dungeonid, spirit = spirit, last_update_spirit_time = last_update_spirit_time };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(team);
		__os__.marshal(partner);
		__os__.marshal(regionid);
		__os__.marshal(dungeonid);
		__os__.marshal(spirit);
		__os__.marshal(last_update_spirit_time);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Reads into the team and partner objects made by the constructor instead of assigning new
		// ones, so both must exist before unmarshal runs.
		__os__.unmarshal(team);
		__os__.unmarshal(partner);
		regionid = __os__.unmarshal_int();
		dungeonid = __os__.unmarshal_int();
		spirit = __os__.unmarshal_int();
		last_update_spirit_time = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
