/*
 * Holds four ints, a result code and three cost values. They move through the stream in
 * declaration order and Clone copies them directly.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class DungeonResurge_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 32;
	
	public int retcode;
	public int cost_type;
	public int cost_value;
	public int cost_item_id;
	
	/// <summary>
	/// Reply type 32 to DungeonResurge, type 31.
	/// </summary>
	public DungeonResurge_Re() : base(PROTOCOL_TYPE, 64, 1)
	{
		retcode = 0;
		cost_type = 0;
		cost_value = 0;
		cost_item_id = 0;
	}
	
	public override object Clone()
	{
		return new DungeonResurge_Re() { retcode = retcode, cost_type = cost_type, cost_value = cost_value, cost_item_id = cost_item_id };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		// Writes four ints back to back: retcode, cost_type, cost_value, cost_item_id. For
		// example, 0, 1, 20, 0 goes out in that sequence, and unmarshal assigns them back in the
		// same order.
		__os__.marshal(retcode);
		__os__.marshal(cost_type);
		__os__.marshal(cost_value);
		__os__.marshal(cost_item_id);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		cost_type = __os__.unmarshal_int();
		cost_value = __os__.unmarshal_int();
		cost_item_id = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
