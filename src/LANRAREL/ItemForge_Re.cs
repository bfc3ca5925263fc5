/*
 * Message type 73 holding retcode, a GItem, money and a vector of GItem in costitems. The four
 * fields are written and read in that fixed order. The two object fields are filled in place from
 * the stream, and the ints are assigned from unmarshal_int.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ItemForge_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 73;
	
	public int retcode;
	public LANRAREL.Realm.Data.GItem item;
	public int money;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> costitems;
	
	public ItemForge_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		item = new LANRAREL.Realm.Data.GItem();
		money = 0;
		costitems = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
	}
	
	public override object Clone()
	{
		// Both item and costitems are copied through their own Clone, and each result is cast back
		// to the field type.
		return new ItemForge_Re() { retcode = retcode, item = (LANRAREL.Realm.Data.GItem)item.Clone(), money = money, costitems = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)costitems.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(item);
		__os__.marshal(money);
		__os__.marshal(costitems);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		__os__.unmarshal(item);
		money = __os__.unmarshal_int();
		// costitems is read last, after money, to match marshal; changing either order shifts
		// every later read.
		__os__.unmarshal(costitems);
		return __os__;
	}
}
}
}
