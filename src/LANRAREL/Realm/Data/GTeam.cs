/*
 * Holds a team index and a vector of GCardID entries, marshalled index first. unmarshal fills the
 * existing cards vector, so the empty vector the constructor makes must stay; Clone calls that
 * vector's own Clone.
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
public class GTeam : LANRAREL.Marshal.IMarshal
{
	public int teamindex;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCardID> cards;
	
	public GTeam()
	{
		teamindex = 0;
		cards = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCardID>();
	}
	
	public object Clone()
	{
		return new GTeam() { teamindex = teamindex, cards = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCardID>)cards.Clone() };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(teamindex);
		__os__.marshal(cards);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		teamindex = __os__.unmarshal_int();
		__os__.unmarshal(cards);
		return __os__;
	}
}
}
}
}
