/*
 * Carries one ranking entry: role id, name, level, rank and rounds. marshal writes them in that
 * order, unmarshal reads them in that order, and Clone copies all five.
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
/// A role's place in a dungeon's ranking; rank 0 is no place.
/// </summary>
public class GRankItem : LANRAREL.Marshal.IMarshal
{
	public long roleid;
	public string rolename;
	public int level;
	public int rank;
	public int rounds;
	
	public GRankItem()
	{
		roleid = 0;
		rolename = string.Empty;
		level = 0;
		rank = 0;
		rounds = 0;
	}
	
	public object Clone()
	{
		return new GRankItem() { roleid = roleid, rolename = (string)rolename.Clone(), level = level, rank = rank, rounds = rounds };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		__os__.marshal(level);
		__os__.marshal(rank);
		__os__.marshal(rounds);
		return __os__;
	}
	
	/// <summary>
	/// Each read matches the type that marshal wrote: a leading long, then a string, then three
	/// ints. A mismatch at any step would misalign everything after it.
	/// </summary>
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		level = __os__.unmarshal_int();
		rank = __os__.unmarshal_int();
		rounds = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
