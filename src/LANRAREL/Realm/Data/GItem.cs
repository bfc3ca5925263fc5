/*
 * Holds an item id and a count, written and read as two ints in that order; Clone gives an
 * independent copy because both fields are value types.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
namespace Data
{
public class GItem : LANRAREL.Marshal.IMarshal
{
	public int itemid;
	public int count;
	
	public GItem()
	{
		itemid = 0;
		count = 0;
	}
	
	public object Clone()
	{
		return new GItem() { itemid = itemid, count = count };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(itemid);
		__os__.marshal(count);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		itemid = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
