/*
 * Message type 83 returning retcode, itemid, count and money as four ints. marshal and unmarshal
 * keep that order, and Clone copies all four by value.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemSell_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 83;
	
	public int retcode;
	public int itemid;
	public int count;
	public int money;
	
	public ItemSell_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		itemid = 0;
		count = 0;
		money = 0;
	}
	
	public override object Clone()
	{
		return new ItemSell_Re() { retcode = retcode, itemid = itemid, count = count, money = money };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(itemid);
		__os__.marshal(count);
		__os__.marshal(money);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Each unmarshal_int takes the next int in the stream, so the order of these assignments
		// is the wire layout, with retcode first and money last.
		retcode = __os__.unmarshal_int();
		itemid = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		money = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
