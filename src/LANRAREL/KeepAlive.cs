/*
 * Message type 1 with one long field, t, passed through marshal and unmarshal_long. Its base
 * constructor gets 16, where most messages in this group pass 128.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class KeepAlive : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1;
	
	public long t;
	
	public KeepAlive() : base(PROTOCOL_TYPE, 16, 1)
	{
		t = 0;
	}
	
	public override object Clone()
	{
		return new KeepAlive() { t = t };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(t);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		t = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
