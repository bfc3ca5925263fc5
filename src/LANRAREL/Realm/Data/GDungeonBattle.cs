/*
 * Pairs an int battle id with a vector of GItem entries. marshal writes the id first, then the
 * vector, and unmarshal reads them back in that order.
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
public class GDungeonBattle : LANRAREL.Marshal.IMarshal
{
	public int battleid;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> drops;
	
	public GDungeonBattle()
	{
		battleid = 0;
		drops = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
	}
	
	public object Clone()
	{
		return new GDungeonBattle() { battleid = battleid, drops = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)drops.Clone() };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(battleid);
		__os__.marshal(drops);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		battleid = __os__.unmarshal_int();
		// Passing drops reads into the vector the constructor made, since the call cannot replace
		// the field's reference; drops must therefore not be null here.
		__os__.unmarshal(drops);
		return __os__;
	}
}
}
}
}
