/*
 * Message type 69 returning retcode followed by an IntVector of mailids. The int comes first on
 * the wire, so unmarshal reads it before filling the vector in place. Clone copies retcode and
 * calls IntVector.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailRead_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 69;
	
	public int retcode;
	public LANRAREL.Common.IntVector mailids;
	
	public MailRead_Re() : base(PROTOCOL_TYPE, 1280, 1)
	{
		retcode = 0;
		mailids = new LANRAREL.Common.IntVector();
	}
	
	public override object Clone()
	{
		return new MailRead_Re() { retcode = retcode, mailids = (LANRAREL.Common.IntVector)mailids.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(mailids);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		__os__.unmarshal(mailids);
		return __os__;
	}
}
}
}
