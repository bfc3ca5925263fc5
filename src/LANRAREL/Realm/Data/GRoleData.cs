/*
 * Bundles one role's whole state into a single marshallable record: scalar counters, two int
 * vectors, vectors of GCard, GItem and GDungeonStatus, and one GTeam. marshal writes every field
 * in declaration order and unmarshal reads them back in the same order, so this field order is the
 * wire format and both methods must change together. Nested vectors and the team are read into the
 * instances the constructor creates, and Clone calls each one's own Clone rather than copying the
 * references.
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
public class GRoleData : LANRAREL.Marshal.IMarshal
{
	public long roleid;
	public string rolename;
	public int level;
	public int exp;
	public int money;
	public int cash;
	public int sp;
	public long last_sp_update;
	public int friendpoint;
	public int friend_max_by_cash;
	public int vip_exp;
	public LANRAREL.Common.IntVector gallery_awards;
	public LANRAREL.Common.IntVector tutorials;
	public long nextserial;
	public int server_in_fight_dungeon_id;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard> cards;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> items;
	public LANRAREL.Realm.Data.GTeam team;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonStatus> dungeons;
	
	/// <summary>
	/// Every reference field gets a fresh empty instance here. unmarshal depends on this, because
	/// it fills gallery_awards, tutorials, cards, items, team and dungeons in place.
	/// </summary>
	public GRoleData()
	{
		roleid = 0;
		rolename = string.Empty;
		level = 0;
		exp = 0;
		money = 0;
		cash = 0;
		sp = 0;
		last_sp_update = 0;
		friendpoint = 0;
		friend_max_by_cash = 0;
		vip_exp = 0;
		gallery_awards = new LANRAREL.Common.IntVector();
		tutorials = new LANRAREL.Common.IntVector();
		nextserial = 0;
		server_in_fight_dungeon_id = 0;
		cards = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>();
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
		team = new LANRAREL.Realm.Data.GTeam();
		dungeons = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonStatus>();
	}
	
	public object Clone()
	{
		// Each vector and the team go through their own Clone; assigning them directly would leave
		// the copy and the original holding the same collection objects.
		return new GRoleData() { roleid = roleid, rolename = (string)rolename.Clone(), level = level, exp = exp, money = money, cash = cash, sp = sp, last_sp_update = last_sp_update, friendpoint = friendpoint, friend_max_by_cash = friend_max_by_cash, vip_exp = vip_exp, gallery_awards = (LANRAREL.Common.IntVector)gallery_awards.Clone(), tutorials = (LANRAREL.Common.IntVector)tutorials.Clone(), nextserial = nextserial, server_in_fight_dungeon_id = server_in_fight_dungeon_id, cards = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>)cards.Clone(), items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)items.Clone(), team = (LANRAREL.Realm.Data.GTeam)team.Clone(), dungeons = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonStatus>)dungeons.Clone() };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		__os__.marshal(level);
		__os__.marshal(exp);
		__os__.marshal(money);
		__os__.marshal(cash);
		__os__.marshal(sp);
		__os__.marshal(last_sp_update);
		__os__.marshal(friendpoint);
		__os__.marshal(friend_max_by_cash);
		__os__.marshal(vip_exp);
		__os__.marshal(gallery_awards);
		__os__.marshal(tutorials);
		__os__.marshal(nextserial);
		__os__.marshal(server_in_fight_dungeon_id);
		__os__.marshal(cards);
		__os__.marshal(items);
		__os__.marshal(team);
		__os__.marshal(dungeons);
		return __os__;
	}
	
	/// <summary>
	/// The reads must match marshal type for type: last_sp_update and nextserial are longs placed
	/// among ints, and rolename is the only string.
	/// </summary>
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		level = __os__.unmarshal_int();
		exp = __os__.unmarshal_int();
		money = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		sp = __os__.unmarshal_int();
		last_sp_update = __os__.unmarshal_long();
		friendpoint = __os__.unmarshal_int();
		friend_max_by_cash = __os__.unmarshal_int();
		vip_exp = __os__.unmarshal_int();
		// These calls fill objects that already exist and do not allocate new ones, so the fields
		// must be non-null before unmarshal runs, as a default-constructed GRoleData ensures.
		__os__.unmarshal(gallery_awards);
		__os__.unmarshal(tutorials);
		nextserial = __os__.unmarshal_long();
		server_in_fight_dungeon_id = __os__.unmarshal_int();
		__os__.unmarshal(cards);
		__os__.unmarshal(items);
		__os__.unmarshal(team);
		__os__.unmarshal(dungeons);
		return __os__;
	}
}
}
}
}
