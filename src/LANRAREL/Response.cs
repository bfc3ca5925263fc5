/*
 * Message type 12 with identity, an Octets response, a byte force, then username, os, an int
 * channel, uid and token. marshal and unmarshal use that order. response is replaced by the Octets
 * from unmarshal_Octets rather than filled in place. Clone calls Clone on each string and on
 * response, and copies force and channel.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Response : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 12;
	
	public string identity;
	public LANRAREL.Common.Octets response;
	/// <summary>
	/// force is a byte here, unlike the int force in Login.
	/// </summary>
	public byte force;
	public string username;
	public string os;
	public int channel;
	public string uid;
	public string token;
	
	public Response() : base(PROTOCOL_TYPE, 128, 1)
	{
		identity = string.Empty;
		response = new LANRAREL.Common.Octets();
		force = 0;
		username = string.Empty;
		os = string.Empty;
		channel = 0;
		uid = string.Empty;
		token = string.Empty;
	}
	
	public override object Clone()
	{
		return new Response() { identity = (string)identity.Clone(), response = (LANRAREL.Common.Octets)response.Clone(), force = force, username = (string)username.Clone(), os = (string)os.Clone(), channel = channel, uid = (string)uid.Clone(), token = (string)token.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(identity);
		__os__.marshal(response);
		__os__.marshal(force);
		__os__.marshal(username);
		__os__.marshal(os);
		__os__.marshal(channel);
		__os__.marshal(uid);
		__os__.marshal(token);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		identity = __os__.unmarshal_String();
		response = __os__.unmarshal_Octets();
		// The byte force sits between the Octets and the strings, so the width it is read with
		// must match what marshal wrote.
		force = __os__.unmarshal_byte();
		username = __os__.unmarshal_String();
		os = __os__.unmarshal_String();
		channel = __os__.unmarshal_int();
		uid = __os__.unmarshal_String();
		token = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
