/*
 * Carries one string, invite_code, as message type 95. marshal writes it to an OctetsStream and
 * unmarshal reads it back, and each returns the same stream so calls can be chained.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class InviteCodeGenerate_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 95;
	
	public string invite_code;
	
	public InviteCodeGenerate_Re() : base(PROTOCOL_TYPE, 1280, 1)
	{
		invite_code = string.Empty;
	}
	
	public override object Clone()
	{
		// String.Clone returns the same instance, which is harmless because strings are immutable.
		return new InviteCodeGenerate_Re() { invite_code = (string)invite_code.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(invite_code);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		invite_code = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
