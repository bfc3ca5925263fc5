/*
 * Message type 72 with a single itemid. marshal writes that int, unmarshal reads it, and each
 * returns the stream it was given.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemForge : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 72;
	
	public int itemid;
	
	public ItemForge() : base(PROTOCOL_TYPE, 128, 1)
	{
		itemid = 0;
	}
	
	public override object Clone()
	{
		// Clone copies only an int, so the copy shares nothing with the source.
		return new ItemForge() { itemid = itemid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(itemid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		itemid = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
