/*
 * A mail record made of an id, the sender's role id and name, the text and a long time. unmarshal
 * reads the fields in exactly the order marshal writes them.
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
public class GMail : LANRAREL.Marshal.IMarshal
{
	public int mailid;
	public long roleid;
	public string rolename;
	public string text;
	public long time;
	
	public GMail()
	{
		mailid = 0;
		roleid = 0;
		rolename = string.Empty;
		text = string.Empty;
		time = 0;
	}
	
	public object Clone()
	{
		// string.Clone returns the same instance, which does no harm because strings are
		// immutable; later reassigning a field on either object leaves the other untouched.
		return new GMail() { mailid = mailid, roleid = roleid, rolename = (string)rolename.Clone(), text = (string)text.Clone(), time = time };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(mailid);
		__os__.marshal(roleid);
		__os__.marshal(rolename);
		__os__.marshal(text);
		__os__.marshal(time);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		mailid = __os__.unmarshal_int();
		roleid = __os__.unmarshal_long();
		rolename = __os__.unmarshal_String();
		text = __os__.unmarshal_String();
		time = __os__.unmarshal_long();
		return __os__;
	}
}
}
}
}
