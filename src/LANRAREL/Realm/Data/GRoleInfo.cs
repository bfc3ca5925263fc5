/*
 * A short view of a role: its id, name, level, one embedded GCard, last login time and friend
 * points. The card is marshalled as a nested object between level and last_login_time, and
 * unmarshal reads it into the instance the constructor creates.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
namespace Data
{
public class GRoleInfo : LANRAREL.Marshal.IMarshal
{
	public long roleid;
	public string rolename;
	public int level;
	public LANRAREL.Realm.Data.GCard main_card;
	public long last_login_time;
	public int friendpoint;
	
	public GRoleInfo()
	{
		roleid = 0;
		rolename = string.Empty;
		level = 0;
		main_card = new LANRAREL.Realm.Data.GCard();
		last_login_time = 0;
		friendpoint = 0;
	}
	
	public object Clone()
	{
		// main_card goes through GCard's own Clone, so the copy does not share the original's card
		// object by reference.
		return new GRoleInfo() { roleid = roleid, rolename = (string)rolename.Clone(), level = level, main_card = (LANRAREL.Realm.Data.GCard)main_card.Clone(), last_login_time = last_login_time, friendpoint = friendpoint };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		__os__.marshal(level);
		__os__.marshal(main_card);
		__os__.marshal(last_login_time);
		__os__.marshal(friendpoint);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		level = __os__.unmarshal_int();
		__os__.unmarshal(main_card);
		last_login_time = __os__.unmarshal_long();
		friendpoint = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
