/*
 * Message type 13 carrying key as an Octets value. Clone copies it through Octets.Clone. unmarshal
 * replaces the field with the object unmarshal_Octets returns instead of filling the instance the
 * constructor made.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class KeyExchange : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 13;
	
	public LANRAREL.Common.Octets key;
	
	public KeyExchange() : base(PROTOCOL_TYPE, 32, 1)
	{
		key = new LANRAREL.Common.Octets();
	}
	
	public override object Clone()
	{
		return new KeyExchange() { key = (LANRAREL.Common.Octets)key.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(key);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		key = __os__.unmarshal_Octets();
		return __os__;
	}
}
}
}
