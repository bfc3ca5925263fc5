/*
 * Defines the BuySomeValue_Re reply, type 22, with key, retcode, cash and value as four ints in
 * that order on the wire.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class BuySomeValue_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 22;
	
	public int key;
	public int retcode;
	public int cash;
	public int value;
	
	/// <summary>
	/// Reply type 22 to BuySomeValue, type 21.
	/// </summary>
	public BuySomeValue_Re() : base(PROTOCOL_TYPE, 64, 1)
	{
		key = 0;
		retcode = 0;
		cash = 0;
		value = 0;
	}
	
	public override object Clone()
	{
		return new BuySomeValue_Re() { key = key, retcode = retcode, cash = cash, value = value };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// The body is 16 bytes in all, and unmarshal must read the fields in this same order.
		__os__.marshal(key);
		__os__.marshal(retcode);
		__os__.marshal(cash);
		__os__.marshal(value);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		key = __os__.unmarshal_int();
		retcode = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		value = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
