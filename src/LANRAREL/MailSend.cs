/*
 * Message type 64 with a long roleid and a string text, written and read in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailSend : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 64;
	
	public long roleid;
	public string text;
	
	public MailSend() : base(PROTOCOL_TYPE, 1280, 1)
	{
		roleid = 0;
		text = string.Empty;
	}
	
	public override object Clone()
	{
		// After String.Clone the copy holds the same text reference, which is fine because strings
		// are immutable; roleid is copied by value.
		return new MailSend() { roleid = roleid, text = (string)text.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(text);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		text = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
