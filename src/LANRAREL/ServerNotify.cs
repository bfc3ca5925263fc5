/*
 * A type-15 message whose body is a return code, a protocol type and an info string, marshalled
 * and unmarshalled in that order; its own type goes to the Protocol base.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class ServerNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 15;
	
	public int retcode;
	/// <summary>
	/// This body field is separate from PROTOCOL_TYPE, which is the message's own type given to the
	/// base constructor.
	/// </summary>
	public int protocol_type;
	public string info;
	
	/// <summary>
	/// Type 15; it has no reply.
	/// </summary>
	public ServerNotify() : base(PROTOCOL_TYPE, 1280, 1)
	{
		retcode = 0;
		protocol_type = 0;
		info = string.Empty;
	}
	
	public override object Clone()
	{
		return new ServerNotify() { retcode = retcode, protocol_type = protocol_type, info = (string)info.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(protocol_type);
		__os__.marshal(info);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		protocol_type = __os__.unmarshal_int();
		info = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
