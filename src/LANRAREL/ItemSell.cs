/*
 * Message type 82 with itemid and count, two ints written and read in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemSell : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 82;
	
	public int itemid;
	public int count;
	
	public ItemSell() : base(PROTOCOL_TYPE, 128, 1)
	{
		itemid = 0;
		count = 0;
	}
	
	public override object Clone()
	{
		return new ItemSell() { itemid = itemid, count = count };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(itemid);
		__os__.marshal(count);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// itemid must be read before count; swapping these reads without swapping marshal would
		// put each value in the other's field.
		itemid = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
