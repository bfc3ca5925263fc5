/*
 * Defines the Billing_Re reply, type 24, made of four ints: retcode, amount, cash and vip_exp,
 * written and read in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Billing_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 24;
	
	public int retcode;
	public int amount;
	public int cash;
	public int vip_exp;
	
	/// <summary>
	/// Reply type 24 to Billing, type 23.
	/// </summary>
	public Billing_Re() : base(24, 64, 1)
	{
		retcode = 0;
		amount = 0;
		cash = 0;
		vip_exp = 0;
	}
	
	public override object Clone()
	{
		return new Billing_Re() { retcode = retcode, amount = amount, cash = cash, vip_exp = vip_exp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// Four big-endian ints, so the body is always 16 bytes, and unmarshal reads them back in
		// this same order.
		__os__.marshal(retcode);
		__os__.marshal(amount);
		__os__.marshal(cash);
		__os__.marshal(vip_exp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		amount = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		vip_exp = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
