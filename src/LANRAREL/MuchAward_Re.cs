/*
 * Message type 77 echoing category and value, then cash, money and friendpoint, then vectors of
 * GCard and GItem. marshal and unmarshal keep that order, with category as a byte, four ints, and
 * the two vectors filled in place. Clone copies the scalars and calls Clone on each vector.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MuchAward_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 77;
	
	public byte category;
	public int value;
	public int cash;
	public int money;
	public int friendpoint;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard> cards;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> items;
	
	/// <summary>
	/// Passes 40960 as the second base argument, where most messages in this group pass 128.
	/// </summary>
	public MuchAward_Re() : base(PROTOCOL_TYPE, 40960, 1)
	{
		category = 0;
		value = 0;
		cash = 0;
		money = 0;
		friendpoint = 0;
		cards = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>();
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
	}
	
	public override object Clone()
	{
		return new MuchAward_Re() { category = category, value = value, cash = cash, money = money, friendpoint = friendpoint, cards = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>)cards.Clone(), items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)items.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(category);
		__os__.marshal(value);
		__os__.marshal(cash);
		__os__.marshal(money);
		__os__.marshal(friendpoint);
		__os__.marshal(cards);
		__os__.marshal(items);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		category = __os__.unmarshal_byte();
		value = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		money = __os__.unmarshal_int();
		friendpoint = __os__.unmarshal_int();
		// cards is read before items to match marshal, and both reads use the vectors the
		// constructor made.
		__os__.unmarshal(cards);
		__os__.unmarshal(items);
		return __os__;
	}
}
}
}
