/*
 * Message type 18 with seventeen fields: three long ids, a GRoleData, three friend-point counters,
 * a vector of GActivity, two long timestamps, six version strings and an Octets blob at the end.
 * marshal writes them in declaration order and unmarshal reads them in the same order. roledata
 * and activitys are read in place, and every other field is assigned. Clone duplicates each field,
 * calling Clone on the object and string fields.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Login_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 18;
	
	public long dataserial;
	public long userid;
	public long roleid;
	public LANRAREL.Realm.Data.GRoleData roledata;
	public int daily_friendpoint;
	public int friend_use_you_count;
	public int friend_use_you_give_you_friendpoint;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GActivity> activitys;
	public long friend_timestamp;
	public long mail_timestamp;
	public string server_version;
	public string resource_version;
	public string client_version;
	public string activity_version;
	public string broadcast_version;
	public string server_broadcast_version;
	public LANRAREL.Common.Octets data;
	
	/// <summary>
	/// Passes 1024000 as the second base argument, where most messages in this group pass 128.
	/// </summary>
	public Login_Re() : base(PROTOCOL_TYPE, 1024000, 1)
	{
		dataserial = 0;
		userid = 0;
		roleid = 0;
		roledata = new LANRAREL.Realm.Data.GRoleData();
		daily_friendpoint = 0;
		friend_use_you_count = 0;
		friend_use_you_give_you_friendpoint = 0;
		activitys = new LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GActivity>();
		friend_timestamp = 0;
		mail_timestamp = 0;
		// Every string starts as string.Empty rather than null, so Clone's calls on each string
		// have an instance when the message is freshly constructed.
		server_version = string.Empty;
		resource_version = string.Empty;
		client_version = string.Empty;
		activity_version = string.Empty;
		broadcast_version = string.Empty;
		server_broadcast_version = string.Empty;
		data = new LANRAREL.Common.Octets();
	}
	
	public override object Clone()
	{
		return new Login_Re() { dataserial = dataserial, userid = userid, roleid = roleid, roledata = (LANRAREL.Realm.Data.GRoleData)roledata.Clone(), daily_friendpoint = daily_friendpoint, friend_use_you_count = friend_use_you_count, friend_use_you_give_you_friendpoint = friend_use_you_give_you_friendpoint, activitys = (LANRAREL.Common.RpcDataVector<LANRAREL.Realm.Data.GActivity>)activitys.Clone(), friend_timestamp = friend_timestamp, mail_timestamp = mail_timestamp, server_version = (string)server_version.Clone(), resource_version = (string)resource_version.Clone(), client_version = (string)client_version.Clone(), activity_version = (string)activity_version.Clone(), broadcast_version = (string)broadcast_version.Clone(), server_broadcast_version = (string)server_broadcast_version.Clone(), data = (LANRAREL.Common.Octets)data.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(dataserial);
		__os__.marshal(userid);
		__os__.marshal(roleid);
		__os__.marshal(roledata);
		__os__.marshal(daily_friendpoint);
		__os__.marshal(friend_use_you_count);
		__os__.marshal(friend_use_you_give_you_friendpoint);
		__os__.marshal(activitys);
		__os__.marshal(friend_timestamp);
		__os__.marshal(mail_timestamp);
		__os__.marshal(server_version);
		__os__.marshal(resource_version);
		__os__.marshal(client_version);
		__os__.marshal(activity_version);
		__os__.marshal(broadcast_version);
		__os__.marshal(server_broadcast_version);
		__os__.marshal(data);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		dataserial = __os__.unmarshal_long();
		userid = __os__.unmarshal_long();
		roleid = __os__.unmarshal_long();
		// roledata here, and activitys below, are read into the instances the constructor created.
		// Every other field is assigned from a typed unmarshal call.
		__os__.unmarshal(roledata);
		daily_friendpoint = __os__.unmarshal_int();
		friend_use_you_count = __os__.unmarshal_int();
		friend_use_you_give_you_friendpoint = __os__.unmarshal_int();
		__os__.unmarshal(activitys);
		friend_timestamp = __os__.unmarshal_long();
		mail_timestamp = __os__.unmarshal_long();
		// The six version strings are read in a fixed sequence. That sequence must match marshal,
		// because each read simply takes the next value.
		server_version = __os__.unmarshal_String();
		resource_version = __os__.unmarshal_String();
		client_version = __os__.unmarshal_String();
		activity_version = __os__.unmarshal_String();
		broadcast_version = __os__.unmarshal_String();
		server_broadcast_version = __os__.unmarshal_String();
		// data is read last and replaced with the Octets that unmarshal_Octets returns rather than
		// filled in place.
		data = __os__.unmarshal_Octets();
		return __os__;
	}
}
}
}
