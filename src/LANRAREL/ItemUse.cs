/*
 * Message type 74 carrying itemid, choose_index and count. On the wire choose_index sits between
 * the other two, unlike ItemUse_Re, where count comes before choose_index.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemUse : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 74;
	
	public int itemid;
	public int choose_index;
	public int count;
	
	public ItemUse() : base(PROTOCOL_TYPE, 128, 1)
	{
		itemid = 0;
		choose_index = 0;
		count = 0;
	}
	
	public override object Clone()
	{
		return new ItemUse() { itemid = itemid, choose_index = choose_index, count = count };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(itemid);
		__os__.marshal(choose_index);
		__os__.marshal(count);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// The reads mirror marshal: itemid, then choose_index, then count.
		itemid = __os__.unmarshal_int();
		choose_index = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
