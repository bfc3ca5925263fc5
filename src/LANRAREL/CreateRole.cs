/*
 * Defines the CreateRole request, type 19: rolename, teamindex and invite_code, in that order on
 * the wire.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class CreateRole : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 19;
	
	public string rolename;
	public int teamindex;
	public string invite_code;
	
	/// <summary>
	/// Request type 19; its reply is CreateRole_Re, type 20.
	/// </summary>
	public CreateRole() : base(PROTOCOL_TYPE, 256, 1)
	{
		// The strings start empty rather than null, so Clone can call Clone on each string.
		rolename = string.Empty;
		teamindex = 0;
		invite_code = string.Empty;
	}
	
	public override object Clone()
	{
		return new CreateRole() { rolename = (string)rolename.Clone(), teamindex = teamindex, invite_code = (string)invite_code.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// For example, the name abc with an empty invite_code takes 1+3 bytes for the name, 4 for
		// teamindex and 1 for the empty code, 9 bytes in all.
		__os__.marshal(rolename);
		__os__.marshal(teamindex);
		__os__.marshal(invite_code);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		rolename = __os__.unmarshal_String();
		teamindex = __os__.unmarshal_int();
		invite_code = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
