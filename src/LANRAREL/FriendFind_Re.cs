/*
 * The whole body is one RpcDataVector of GRoleInfo. marshal and unmarshal pass that vector to the
 * stream, and Clone copies it through the vector's own Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class FriendFind_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 42;
	
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo> results;
	
	/// <summary>
	/// Reply type 42 to FriendFind, type 41.
	/// </summary>
	public FriendFind_Re() : base(PROTOCOL_TYPE, 102400, 1)
	{
		results = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>();
	}
	
	public override object Clone()
	{
		return new FriendFind_Re() { results = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GRoleInfo>)results.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(results);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Reads into the vector made by the constructor rather than assigning a new one, so that
		// vector must not be null.
		__os__.unmarshal(results);
		return __os__;
	}
}
}
}
