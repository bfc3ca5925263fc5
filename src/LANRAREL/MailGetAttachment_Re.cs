/*
 * Message type 71 carrying mailid and del, three int amounts (money, friendpoint, cash), one
 * GItem, one GCard and a long mail_timestamp. marshal and unmarshal handle the eight fields in
 * declaration order. item and card are filled in place from the stream, while the ints and the
 * long are assigned.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class MailGetAttachment_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 71;
	
	public int mailid;
	public int del;
	public int money;
	public int friendpoint;
	public int cash;
	public LANRAREL.Realm.Data.GItem item;
	public LANRAREL.Realm.Data.GCard card;
	public long mail_timestamp;
	
	public MailGetAttachment_Re() : base(PROTOCOL_TYPE, 1280, 1)
	{
		mailid = 0;
		del = 0;
		money = 0;
		friendpoint = 0;
		cash = 0;
		item = new LANRAREL.Realm.Data.GItem();
		card = new LANRAREL.Realm.Data.GCard();
		mail_timestamp = 0;
	}
	
	public override object Clone()
	{
		return new MailGetAttachment_Re() { mailid = mailid, del = del, money = money, friendpoint = friendpoint, cash = cash, item = (LANRAREL.Realm.Data.GItem)item.Clone(), card = (LANRAREL.Realm.Data.GCard)card.Clone(), mail_timestamp = mail_timestamp };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(mailid);
		__os__.marshal(del);
		__os__.marshal(money);
		__os__.marshal(friendpoint);
		__os__.marshal(cash);
		__os__.marshal(item);
		__os__.marshal(card);
		__os__.marshal(mail_timestamp);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		mailid = __os__.unmarshal_int();
		del = __os__.unmarshal_int();
		// The wire order here is money, friendpoint, cash, which differs from the cash, money,
		// friendpoint order in MuchAward_Re; each class must keep its own order.
		money = __os__.unmarshal_int();
		friendpoint = __os__.unmarshal_int();
		cash = __os__.unmarshal_int();
		__os__.unmarshal(item);
		__os__.unmarshal(card);
		// The timestamp is the last value and is read as a long, not an int.
		mail_timestamp = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
