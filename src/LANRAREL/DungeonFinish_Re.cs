/*
 * Gathers a result, money amounts, a vector of GItem, two GRankItem values and three validation
 * fields into one message. marshal writes them in declaration order and unmarshal reads them back
 * in that order, mixing plain ints, nested objects and a trailing string. Clone gives the copy its
 * own vector and rank objects by calling Clone on each.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonFinish_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 46;
	
	public int retcode;
	public int dungeonid;
	public int status;
	public int money;
	public int extra_money;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem> items;
	public LANRAREL.Realm.Data.GRankItem rank;
	public LANRAREL.Realm.Data.GRankItem next_rank;
	public int validation_success;
	public int validation_flags;
	public string validation_message;
	
	/// <summary>
	/// Reply type 46 to DungeonFinish, type 45.
	/// </summary>
	public DungeonFinish_Re() : base(PROTOCOL_TYPE, 4096, 1)
	{
		retcode = 0;
		dungeonid = 0;
		status = 0;
		money = 0;
		extra_money = 0;
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>();
		rank = new LANRAREL.Realm.Data.GRankItem();
		next_rank = new LANRAREL.Realm.Data.GRankItem();
		validation_success = 0;
		validation_flags = 0;
		// Starts empty rather than null, because Clone calls validation_message.Clone(), which
		// would throw on a null field.
		validation_message = string.Empty;
	}
	
	public override object Clone()
	{
		return new DungeonFinish_Re() { retcode = retcode, dungeonid = dungeonid, status = status, money = money, extra_money = extra_money, items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GItem>)items.Clone(), rank = (LANRAREL.Realm.Data.GRankItem)rank.Clone(), next_rank = (LANRAREL.Realm.Data.GRankItem)next_rank.Clone(), validation_success = validation_success, validation_flags = validation_flags, validation_message = (string)validation_message.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(dungeonid);
		__os__.marshal(status);
		__os__.marshal(money);
		__os__.marshal(extra_money);
		__os__.marshal(items);
		__os__.marshal(rank);
		__os__.marshal(next_rank);
		__os__.marshal(validation_success);
		__os__.marshal(validation_flags);
		// The string is the last field written, after the two validation ints. unmarshal reads it
		// with unmarshal_String at the same point.
		__os__.marshal(validation_message);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		dungeonid = __os__.unmarshal_int();
		status = __os__.unmarshal_int();
		money = __os__.unmarshal_int();
		extra_money = __os__.unmarshal_int();
		// items, rank and next_rank are filled in place rather than replaced, so they depend on
		// the objects the constructor created.
		__os__.unmarshal(items);
		__os__.unmarshal(rank);
		__os__.unmarshal(next_rank);
		validation_success = __os__.unmarshal_int();
		validation_flags = __os__.unmarshal_int();
		validation_message = __os__.unmarshal_String();
		return __os__;
	}
}
}
}
