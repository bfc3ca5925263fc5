/*
 * Message type 78 holding a GCardID plus two ints, itemid and index. marshal and unmarshal walk
 * the three fields in the same order, and a receiver must keep that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemEquip : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 78;
	
	public LANRAREL.Realm.Data.GCardID id;
	public int itemid;
	public int index;
	
	public ItemEquip() : base(PROTOCOL_TYPE, 128, 1)
	{
		id = new LANRAREL.Realm.Data.GCardID();
		itemid = 0;
		index = 0;
	}
	
	public override object Clone()
	{
		return new ItemEquip() { id = (LANRAREL.Realm.Data.GCardID)id.Clone(), itemid = itemid, index = index };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(id);
		__os__.marshal(itemid);
		__os__.marshal(index);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// id is read into the instance the constructor made rather than replaced, so that
		// allocation is required before unmarshal runs.
		__os__.unmarshal(id);
		itemid = __os__.unmarshal_int();
		index = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
