/*
 * Defines the Billing request, type 23, which carries a payment order to the server. marshal and
 * unmarshal handle the eight fields in one fixed order: uid, channel, appid, appOrder, orderid,
 * amount, serverid, ext. Changing the order in one method without the other breaks the wire
 * format.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Billing : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 23;
	
	public string uid;
	public int channel;
	public long appid;
	public string appOrder;
	public long orderid;
	public int amount;
	public int serverid;
	public string ext;
	
	/// <summary>
	/// Request type 23; its reply is Billing_Re, type 24.
	/// </summary>
	public Billing() : base(23, 1280, 1)
	{
		// The strings start empty rather than null, so Clone can call Clone on each of them.
		uid = string.Empty;
		channel = 0;
		appid = 0;
		appOrder = string.Empty;
		orderid = 0;
		amount = 0;
		serverid = 0;
		ext = string.Empty;
	}
	
	public override object Clone()
	{
		return new Billing() { uid = (string)uid.Clone(), channel = channel, appid = appid, appOrder = (string)appOrder.Clone(), orderid = orderid, amount = amount, serverid = serverid, ext = (string)ext.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// appid and orderid take 8 bytes each and the other ints 4 each; each string is a compact
		// size followed by its UTF-8 bytes.
		__os__.marshal(uid);
		__os__.marshal(channel);
		__os__.marshal(appid);
		__os__.marshal(appOrder);
		__os__.marshal(orderid);
		__os__.marshal(amount);
		__os__.marshal(serverid);
		__os__.marshal(ext);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		uid = __os__.unmarshal_String();
		channel = __os__.unmarshal_int();
		appid = __os__.unmarshal_long();
		appOrder = __os__.unmarshal_String();
		orderid = __os__.unmarshal_long();
		amount = __os__.unmarshal_int();
		serverid = __os__.unmarshal_int();
		ext = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
