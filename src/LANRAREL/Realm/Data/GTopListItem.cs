/*
 * Holds one top-list row: role id, name, level, rank and the value it is ranked by. marshal writes
 * them in that order and unmarshal reads them back in the same order.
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
/// A role's place in a top list, from 1, and the value that it is ranked by.
/// </summary>
public class GTopListItem : LANRAREL.Marshal.IMarshal
{
	public long roleid;
	public string rolename;
	public int level;
	public int rank;
	public int value;
	
	public GTopListItem()
	{
		roleid = 0;
		rolename = string.Empty;
		level = 0;
		rank = 0;
		value = 0;
	}
	
	public object Clone()
	{
		return new GTopListItem() { roleid = roleid, rolename = (string)rolename.Clone(), level = level, rank = rank, value = value };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		__os__.marshal(level);
		__os__.marshal(rank);
		__os__.marshal(value);
		return __os__;
	}
	
	/// <summary>
	/// The wire layout is the same as GRankItem's: a long, a string and three ints, with value
	/// where GRankItem has rounds. The bytes alone therefore cannot tell the two types apart.
	/// </summary>
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		level = __os__.unmarshal_int();
		rank = __os__.unmarshal_int();
		value = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
