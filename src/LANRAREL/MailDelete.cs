/*
 * Message type 66 with one IntVector, mailids, serialized as a single value. unmarshal fills the
 * vector created in the constructor, and Clone copies it through IntVector.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailDelete : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 66;
	
	public LANRAREL.Common.IntVector mailids;
	
	public MailDelete() : base(PROTOCOL_TYPE, 128, 1)
	{
		mailids = new LANRAREL.Common.IntVector();
	}
	
	public override object Clone()
	{
		return new MailDelete() { mailids = (LANRAREL.Common.IntVector)mailids.Clone() };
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
