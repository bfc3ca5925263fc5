using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Lottery_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 48;
	
	public int retcode;
	public int type;
	public int count;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard> cards;
	public LANRAREL.Common.IntVector thrown;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> items;
	public int cash;
	public int friendpoint;
	
	/// <summary>
	/// Reply type 48 to Lottery, type 47: the cards drawn, with thrown[i] the soul stones that
	/// card i was thrown for (0: the role got the card), the items drawn, and the cash and friend
	/// points the draws cost.
	/// </summary>
	public Lottery_Re() : base(PROTOCOL_TYPE, 1024, 1)
	{
		retcode = 0;
		type = 0;
		count = 0;
		cards = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>();
		thrown = new LANRAREL.Common.IntVector();
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
		cash = 0;
		friendpoint = 0;
	}
	
	public override object Clone()
	{
		return new Lottery_Re() { retcode = retcode, type = type, count = count, cards = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GCard>)cards.Clone(), thrown = (LANRAREL.Common.IntVector)thrown.Clone(), items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)items.Clone(), cash = cash, friendpoint = friendpoint };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(type);
		__os__.marshal(count);
		__os__.marshal(cards);
		__os__.marshal(thrown);
		__os__.marshal(items);
		__os__.marshal(cash);
		__os__.marshal(friendpoint);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		type = __os__.unmarshal_int();
		count = __os__.unmarshal_int();
		__os__.unmarshal(cards);
		__os__.unmarshal(thrown);
		__os__.unmarshal(items);
		cash = __os__.unmarshal_int();
		friendpoint = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
