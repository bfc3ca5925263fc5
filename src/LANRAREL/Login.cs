/*
 * Message type 17 with three ints, force, dungeonid and fightid, kept in that order on both the
 * write and the read side. Clone copies them by value, so the copy shares no state with the
 * source.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class Login : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 17;
	
	public int force;
	public int dungeonid;
	public int fightid;
	
	public Login() : base(PROTOCOL_TYPE, 128, 1)
	{
		force = 0;
		dungeonid = 0;
		fightid = 0;
	}
	
	public override object Clone()
	{
		return new Login() { force = force, dungeonid = dungeonid, fightid = fightid };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(force);
		__os__.marshal(dungeonid);
		__os__.marshal(fightid);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		force = __os__.unmarshal_int();
		dungeonid = __os__.unmarshal_int();
		fightid = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
