using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class CardUpgrade : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 49;
	
	public LANRAREL.Realm.Data.GCardID id;
	public int money;
	public int count;
	
	/// <summary>
	/// Request type 49: count level ups of the card for the money they take in all; its reply is
	/// CardUpgrade_Re, type 50.
	/// </summary>
	public CardUpgrade() : base(PROTOCOL_TYPE, 64, 1)
	{
		id = new LANRAREL.Realm.Data.GCardID();
		money = 0;
		count = 0;
	}
	
	public override object Clone()
	{
		return new CardUpgrade() { id = (LANRAREL.Realm.Data.GCardID)id.Clone(), money = money, count = count };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(id);
		__os__.marshal(money);
		__os__.marshal(count);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		__os__.unmarshal(id);
		money = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
