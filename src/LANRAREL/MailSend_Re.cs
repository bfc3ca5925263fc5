/*
 * Message type 65 returning retcode and one GMail. retcode travels first, then unmarshal reads
 * mail into the GMail the constructor created. Clone takes mail from GMail.Clone rather than
 * reusing the field.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailSend_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 65;
	
	public int retcode;
	public LANRAREL.Realm.Data.GMail mail;
	
	public MailSend_Re() : base(PROTOCOL_TYPE, 1280, 1)
	{
		retcode = 0;
		mail = new LANRAREL.Realm.Data.GMail();
	}
	
	public override object Clone()
	{
		return new MailSend_Re() { retcode = retcode, mail = (LANRAREL.Realm.Data.GMail)mail.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(mail);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		__os__.unmarshal(mail);
		return __os__;
	}
}
}
}
