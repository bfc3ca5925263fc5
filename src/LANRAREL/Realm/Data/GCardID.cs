/*
 * Wraps a single long serial as an IMarshal value. marshal and unmarshal move just that long, and
 * Clone copies it.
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
public class GCardID : LANRAREL.Marshal.IMarshal
{
	public long serial;
	
	public GCardID()
	{
		serial = 0;
	}
	
	public object Clone()
	{
		return new GCardID() { serial = serial };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(serial);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		serial = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
}
