/*
 * Defines the CardItemEvolve request, type 80, whose body is one GCardID written by its own
 * IMarshal code.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class CardItemEvolve : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 80;
	
	public LANRAREL.Realm.Data.GCardID id;
	
	/// <summary>
	/// Request type 80; its reply is CardItemEvolve_Re, type 81.
	/// </summary>
	public CardItemEvolve() : base(PROTOCOL_TYPE, 64, 1)
	{
		// The id is created here because unmarshal fills this object in place, and a null id would
		// throw there.
		id = new LANRAREL.Realm.Data.GCardID();
	}
	
	public override object Clone()
	{
		return new CardItemEvolve() { id = (LANRAREL.Realm.Data.GCardID)id.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(id);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		__os__.unmarshal(id);
		return __os__;
	}
}
}
}
