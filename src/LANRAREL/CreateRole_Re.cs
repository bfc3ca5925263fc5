/*
 * Holds an int result code and a long role id, copies them with Clone, and writes or reads them on
 * an OctetsStream in the same fixed order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class CreateRole_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 20;
	
	public int retcode;
	public long roleid;
	
	/// <summary>
	/// Reply type 20 to CreateRole, type 19.
	/// </summary>
	public CreateRole_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		roleid = 0;
	}
	
	public override object Clone()
	{
		return new CreateRole_Re() { retcode = retcode, roleid = roleid };
	}
	
	/// <summary>
	/// Writes retcode before roleid. unmarshal must read them back in this order and with the same
	/// widths, int then long.
	/// </summary>
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(roleid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		roleid = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
