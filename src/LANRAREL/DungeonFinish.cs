/*
 * Carries eight int values about one dungeon run and moves them through an OctetsStream as a flat
 * sequence of ints. Clone copies each value directly, because none of them is a reference type.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonFinish : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 45;
	
	public int dungeonid;
	public int fightid;
	public int win;
	public int isdebug;
	public int status;
	public int rounds;
	public int movecount;
	public int money;
	
	/// <summary>
	/// Request type 45; its reply is DungeonFinish_Re, type 46.
	/// </summary>
	public DungeonFinish() : base(PROTOCOL_TYPE, 64, 1)
	{
		dungeonid = 0;
		fightid = 0;
		win = 0;
		isdebug = 0;
		status = 0;
		rounds = 0;
		movecount = 0;
		money = 0;
	}
	
	public override object Clone()
	{
		return new DungeonFinish() { dungeonid = dungeonid, fightid = fightid, win = win, isdebug = isdebug, status = status, rounds = rounds, movecount = movecount, money = money };
	}
	
	/// <summary>
	/// All eight fields go out as ints in declaration order, so the body is a fixed run of eight
	/// ints. For example, win = 1 lands in the third position and money = 50 in the eighth.
	/// </summary>
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(dungeonid);
		__os__.marshal(fightid);
		__os__.marshal(win);
		__os__.marshal(isdebug);
		__os__.marshal(status);
		__os__.marshal(rounds);
		__os__.marshal(movecount);
		__os__.marshal(money);
		return __os__;
	}
	
	/// <summary>
	/// Reads the same eight ints back in the same order. A field added to one method but not the
	/// other shifts every later value.
	/// </summary>
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dungeonid = __os__.unmarshal_int();
		fightid = __os__.unmarshal_int();
		win = __os__.unmarshal_int();
		isdebug = __os__.unmarshal_int();
		status = __os__.unmarshal_int();
		rounds = __os__.unmarshal_int();
		movecount = __os__.unmarshal_int();
		money = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
