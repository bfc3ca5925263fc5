/*
 * Message type 79 answering with retcode, itemid, index and a GCard, which go to and from the
 * stream in declaration order. Clone copies the ints and takes card from GCard.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemEquip_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 79;
	
	public int retcode;
	public int itemid;
	public int index;
	public LANRAREL.Realm.Data.GCard card;
	
	public ItemEquip_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		itemid = 0;
		index = 0;
		card = new LANRAREL.Realm.Data.GCard();
	}
	
	public override object Clone()
	{
		return new ItemEquip_Re() { retcode = retcode, itemid = itemid, index = index, card = (LANRAREL.Realm.Data.GCard)card.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(itemid);
		__os__.marshal(index);
		__os__.marshal(card);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		itemid = __os__.unmarshal_int();
		index = __os__.unmarshal_int();
		// card is filled in place, so unmarshal relies on the GCard the constructor created. The
		// three ints before it must be read first because each read takes the next value in the
		// stream.
		__os__.unmarshal(card);
		return __os__;
	}
}
}
}
