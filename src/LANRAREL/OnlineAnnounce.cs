/*
 * Message type 14 with a long userid, an int zoneid, an IntVector billing_server_id_list and a
 * byte target. The four are written and read in that order. The vector is filled in place, and the
 * other three are assigned from typed reads. Clone copies the scalars and calls IntVector.Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class OnlineAnnounce : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 14;
	
	public long userid;
	public int zoneid;
	public LANRAREL.Common.IntVector billing_server_id_list;
	public byte target;
	
	public OnlineAnnounce() : base(PROTOCOL_TYPE, 32, 1)
	{
		userid = 0;
		zoneid = 0;
		billing_server_id_list = new LANRAREL.Common.IntVector();
		target = 0;
	}
	
	public override object Clone()
	{
		return new OnlineAnnounce() { userid = userid, zoneid = zoneid, billing_server_id_list = (LANRAREL.Common.IntVector)billing_server_id_list.Clone(), target = target };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(userid);
		__os__.marshal(zoneid);
		__os__.marshal(billing_server_id_list);
		__os__.marshal(target);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		userid = __os__.unmarshal_long();
		zoneid = __os__.unmarshal_int();
		__os__.unmarshal(billing_server_id_list);
		// target is a byte that comes after the variable-length vector, so it is only found if the
		// vector is read in full.
		target = __os__.unmarshal_byte();
		return __os__;
	}
}
}
}
