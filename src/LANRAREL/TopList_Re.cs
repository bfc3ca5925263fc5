/*
 * A type-91 reply carrying a return code, the top list id and a vector of GTopListItem rows,
 * marshalled in that order. Clone calls the vector's own Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class TopList_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 91;
	
	public int retcode;
	public int toplistid;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GTopListItem> items;
	
	/// <summary>
	/// Reply type 91 to TopList, type 90.
	/// </summary>
	public TopList_Re() : base(PROTOCOL_TYPE, 102400, 1)
	{
		retcode = 0;
		toplistid = 0;
		items = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GTopListItem>();
	}
	
	public override object Clone()
	{
		return new TopList_Re() { retcode = retcode, toplistid = toplistid, items = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GTopListItem>)items.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(retcode);
		__os__.marshal(toplistid);
		__os__.marshal(items);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		retcode = __os__.unmarshal_int();
		toplistid = __os__.unmarshal_int();
		// items is read in place into the vector the constructor made, so the field must not be
		// null when unmarshal runs.
		__os__.unmarshal(items);
		return __os__;
	}
}
}
}
