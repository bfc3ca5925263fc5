/*
 * Holds a dungeon id, a region id and a seed as ints, followed by an RpcDataVector of
 * GDungeonBattle. marshal and unmarshal move them in that order, and Clone copies the vector
 * through its own Clone.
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
public class GDungeon : LANRAREL.Marshal.IMarshal
{
	public int dungeonid;
	public int regionid;
	public int seed;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonBattle> battles;
	
	public GDungeon()
	{
		dungeonid = 0;
		regionid = 0;
		seed = 0;
		battles = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonBattle>();
	}
	
	public object Clone()
	{
		return new GDungeon() { dungeonid = dungeonid, regionid = regionid, seed = seed, battles = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GDungeonBattle>)battles.Clone() };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(dungeonid);
		__os__.marshal(regionid);
		__os__.marshal(seed);
		__os__.marshal(battles);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dungeonid = __os__.unmarshal_int();
		regionid = __os__.unmarshal_int();
		seed = __os__.unmarshal_int();
		// The battle vector is read last and filled in place, so it relies on the vector the
		// constructor created.
		__os__.unmarshal(battles);
		return __os__;
	}
}
}
}
}
