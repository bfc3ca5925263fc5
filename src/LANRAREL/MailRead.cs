/*
 * Message type 68 carrying an IntVector of mailids. marshal writes the vector and unmarshal reads
 * into the existing one, which is the same single-field layout MailDelete uses under a different
 * type number.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailRead : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 68;
	
	public LANRAREL.Common.IntVector mailids;
	
	public MailRead() : base(PROTOCOL_TYPE, 1280, 1)
	{
		mailids = new LANRAREL.Common.IntVector();
	}
	
	public override object Clone()
	{
		return new MailRead() { mailids = (LANRAREL.Common.IntVector)mailids.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(mailids);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		__os__.unmarshal(mailids);
		return __os__;
	}
}
}
}
