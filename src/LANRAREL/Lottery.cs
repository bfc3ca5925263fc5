using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Lottery : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 47;
	
	public int type;
	public int count;
	
	/// <summary>
	/// Request type 47: count draws (one or ten) of the lottery of that type; its reply is
	/// Lottery_Re, type 48.
	/// </summary>
	public Lottery() : base(PROTOCOL_TYPE, 32, 1)
	{
		type = 0;
		count = 0;
	}
	
	public override object Clone()
	{
		return new Lottery() { type = type, count = count };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(type);
		__os__.marshal(count);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		type = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
