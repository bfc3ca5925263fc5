/*
 * Message type 62 with no fields. marshal and unmarshal return the stream untouched, and Clone
 * just builds a new empty instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailList : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 62;
	
	public MailList() : base(PROTOCOL_TYPE, 128, 1)
	{
	}
	
	public override object Clone()
	{
		MailList __instance__ = new MailList();
		return __instance__;
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		return __os__;
	}
}
}
}
