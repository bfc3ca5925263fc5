/*
 * Message type 75 holding retcode, three ints about the use, vectors of GCard and GItem, and six
 * int totals from money to vip. marshal writes them in declaration order and unmarshal reads them
 * back the same way. The two vectors are filled in place and the other fields are assigned. Clone
 * copies the ints and calls Clone on each vector.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemUse_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 75;
	
	public int retcode;
	public int itemid;
	public int count;
	/// <summary>
	/// This field is declared and serialized after count, whereas ItemUse puts choose_index before
	/// count.
	/// </summary>
	public int choose_index;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard> cards;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> items;
	public int money;
	public int cash;
	public int friendpoint;
	public int exp;
	public int spirit;
	public int vip;
	
	public ItemUse_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		itemid = 0;
		count = 0;
		choose_index = 0;
		// Both vectors must exist before unmarshal, because it reads into them rather than
		// replacing them.
		cards = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>();
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
		money = 0;
		cash = 0;
		friendpoint = 0;
		exp = 0;
		spirit = 0;
		vip = 0;
	}
	
	public override object Clone()
	{
		return new ItemUse_Re() { retcode = retcode, itemid = itemid, count = count, choose_index = choose_index, cards = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>)cards.Clone(), items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)items.Clone(), money = money, cash = cash, friendpoint = friendpoint, exp = exp, spirit = spirit, vip = vip };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(itemid);
		__os__.marshal(count);
		__os__.marshal(choose_index);
		__os__.marshal(cards);
		__os__.marshal(items);
		__os__.marshal(money);
		__os__.marshal(cash);
		__os__.marshal(friendpoint);
		__os__.marshal(exp);
		__os__.marshal(spirit);
		__os__.marshal(vip);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		itemid = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		choose_index = __os__.unmarshal_int();
		// cards comes before items, and both sit between choose_index and money. The six trailing
		// ints only land in the right fields if the vectors consume exactly what marshal wrote for
		// them.
		__os__.unmarshal(cards);
		__os__.unmarshal(items);
		money = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		friendpoint = __os__.unmarshal_int();
		exp = __os__.unmarshal_int();
		spirit = __os__.unmarshal_int();
		vip = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
