/*
 * Defines the BuySomeValue request, type 21, whose whole body is one int key.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class BuySomeValue : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 21;
	
	public int key;
	
	/// <summary>
	/// Request type 21; its reply is BuySomeValue_Re, type 22.
	/// </summary>
	public BuySomeValue() : base(PROTOCOL_TYPE, 32, 1)
	{
		key = 0;
	}
	
	public override object Clone()
	{
		return new BuySomeValue() { key = key };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// The body is always 4 bytes: the key in big-endian order.
		__os__.marshal(key);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		key = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
