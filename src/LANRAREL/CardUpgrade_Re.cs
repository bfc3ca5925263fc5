/*
 * Defines the CardUpgrade_Re reply, type 50, laid out like CardItemEvolve_Re: a retcode, a GCard,
 * then money.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class CardUpgrade_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 50;
	
	public int retcode;
	public LANRAREL.Realm.Data.GCard card;
	public int money;
	
	/// <summary>
	/// Reply type 50 to CardUpgrade, type 49: the card after its level ups and the money they took.
	/// </summary>
	public CardUpgrade_Re() : base(PROTOCOL_TYPE, 128, 1)
	{
		retcode = 0;
		// The card must exist before unmarshal, which fills it in place instead of assigning a new
		// one.
		card = new LANRAREL.Realm.Data.GCard();
		money = 0;
	}
	
	public override object Clone()
	{
		return new CardUpgrade_Re() { retcode = retcode, card = (LANRAREL.Realm.Data.GCard)card.Clone(), money = money };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(card);
		__os__.marshal(money);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// This order must mirror marshal exactly; reading money before the card would take bytes
		// that belong to the card.
		retcode = __os__.unmarshal_int();
		__os__.unmarshal(card);
		money = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
