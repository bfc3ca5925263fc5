/*
 * Message type 67 returning retcode, an IntVector of mailids and a long mail_timestamp. The three
 * go to and from the stream in that order. mailids is read in place, while the other two are
 * assigned.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailDelete_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 67;
	
	public int retcode;
	public LANRAREL.Common.IntVector mailids;
	public long mail_timestamp;
	
	public MailDelete_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		mailids = new LANRAREL.Common.IntVector();
		mail_timestamp = 0;
	}
	
	public override object Clone()
	{
		return new MailDelete_Re() { retcode = retcode, mailids = (LANRAREL.Common.IntVector)mailids.Clone(), mail_timestamp = mail_timestamp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(mailids);
		__os__.marshal(mail_timestamp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		__os__.unmarshal(mailids);
		// mail_timestamp is read as a long after the vector, so the vector read must consume
		// exactly its marshaled contents for this value to come out right.
		mail_timestamp = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
