/*
 * A type-90 request whose whole body is one int, toplistid; marshal writes it, unmarshal reads it,
 * and Clone copies it.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class TopList : LANRAREL.IO.Protocol
{
	/// <summary>
	/// Given to the Protocol base constructor as this message's type.
	/// </summary>
	public const int PROTOCOL_TYPE = 90;
	
	public int toplistid;
	
	/// <summary>
	/// Request type 90; its reply is TopList_Re, type 91.
	/// </summary>
	public TopList() : base(PROTOCOL_TYPE, 32, 1)
	{
		toplistid = 0;
	}
	
	public override object Clone()
	{
		return new TopList() { toplistid = toplistid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(toplistid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		toplistid = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
