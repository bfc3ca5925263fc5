/*
 * Message type 63 holding a vector of GMail and a long mail_timestamp, written and read in that
 * order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailList_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 63;
	
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GMail> mails;
	public long mail_timestamp;
	
	/// <summary>
	/// Passes 1280000 as the second base argument, the largest in this group; Login_Re is next with
	/// 1024000.
	/// </summary>
	public MailList_Re() : base(PROTOCOL_TYPE, 1280000, 1)
	{
		mails = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GMail>();
		mail_timestamp = 0;
	}
	
	public override object Clone()
	{
		return new MailList_Re() { mails = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GMail>)mails.Clone(), mail_timestamp = mail_timestamp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(mails);
		__os__.marshal(mail_timestamp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// mails is filled into the constructor's vector before the timestamp is read.
		__os__.unmarshal(mails);
		mail_timestamp = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
