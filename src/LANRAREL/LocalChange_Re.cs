/*
 * Holds only an int result code, which makes up the whole body on the stream. Clone copies it, and
 * a new instance starts at 0.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class LocalChange_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 93;
	
	/// <summary>
	/// Stays 0 from the constructor unless unmarshal or a direct assignment sets it.
	/// </summary>
	public int retcode;
	
	/// <summary>
	/// Reply type 93 to LocalChange, type 92.
	/// </summary>
	public LocalChange_Re() : base(PROTOCOL_TYPE, 32, 1)
	{
		retcode = 0;
	}
	
	public override object Clone()
	{
		return new LocalChange_Re() { retcode = retcode };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
