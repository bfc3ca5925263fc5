/*
 * Message type 70 with two ints, mailid and del, written and read in that order. Clone copies both
 * by value.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailGetAttachment : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 70;
	
	public int mailid;
	public int del;
	
	/// <summary>
	/// Passes 1280 as the second base argument, the same as MailRead and MailSend, where MailList
	/// and MailDelete pass 128.
	/// </summary>
	public MailGetAttachment() : base(PROTOCOL_TYPE, 1280, 1)
	{
		mailid = 0;
		del = 0;
	}
	
	public override object Clone()
	{
		return new MailGetAttachment() { mailid = mailid, del = del };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(mailid);
		__os__.marshal(del);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		mailid = __os__.unmarshal_int();
		del = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
