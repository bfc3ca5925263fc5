/*
 * Pairs an int id with two long times, a begin and an end, and implements IMarshal directly rather
 * than deriving from Protocol, so it has no type constant. Fields move in declaration order and
 * Clone copies all three values.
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
public class GActivity : LANRAREL.Marshal.IMarshal
{
	public int id;
	public long begin_time;
	public long end_time;
	
	public GActivity()
	{
		id = 0;
		begin_time = 0;
		end_time = 0;
	}
	
	public object Clone()
	{
		return new GActivity() { id = id, begin_time = begin_time, end_time = end_time };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(id);
		__os__.marshal(begin_time);
		__os__.marshal(end_time);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		id = __os__.unmarshal_int();
		// Both times are read as longs to match marshal.
		begin_time = __os__.unmarshal_long();
		end_time = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
}
