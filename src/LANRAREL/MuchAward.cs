/*
 * Message type 76 with a byte category and an int value, written and read in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MuchAward : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 76;
	
	public byte category;
	public int value;
	
	public MuchAward() : base(PROTOCOL_TYPE, 512, 1)
	{
		category = 0;
		value = 0;
	}
	
	public override object Clone()
	{
		return new MuchAward() { category = category, value = value };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(category);
		__os__.marshal(value);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// category is a byte, so it is read with unmarshal_byte, and value follows as an int.
		category = __os__.unmarshal_byte();
		value = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
