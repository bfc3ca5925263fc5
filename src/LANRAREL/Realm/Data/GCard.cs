/*
 * Describes one card as a long serial plus eight ints, implementing IMarshal rather than Protocol,
 * so it carries no type constant of its own. marshal writes the serial first and then the ints in
 * declaration order, and unmarshal reads them back the same way. Clone copies every value, since
 * none is a reference.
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
public class GCard : LANRAREL.Marshal.IMarshal
{
	public long serial;
	public int cardid;
	public int level;
	public int exp;
	public int skill_level;
	/// <summary>
	/// The four equip fields are separate ints rather than a vector, so the stream always holds
	/// exactly four of them.
	/// </summary>
	public int equip0;
	public int equip1;
	public int equip2;
	public int equip3;
	
	public GCard()
	{
		serial = 0;
		cardid = 0;
		level = 0;
		exp = 0;
		skill_level = 0;
		equip0 = 0;
		equip1 = 0;
		equip2 = 0;
		equip3 = 0;
	}
	
	public object Clone()
	{
		return new GCard() { serial = serial, cardid = cardid, level = level, exp = exp, skill_level = skill_level, equip0 = equip0, equip1 = equip1, equip2 = equip2, equip3 = equip3 };
	}
	
	public Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(serial);
		__os__.marshal(cardid);
		__os__.marshal(level);
		__os__.marshal(exp);
		__os__.marshal(skill_level);
		__os__.marshal(equip0);
		__os__.marshal(equip1);
		__os__.marshal(equip2);
		__os__.marshal(equip3);
		return __os__;
	}
	
	public Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		serial = __os__.unmarshal_long();
		cardid = __os__.unmarshal_int();
		level = __os__.unmarshal_int();
		exp = __os__.unmarshal_int();
		skill_level = __os__.unmarshal_int();
		equip0 = __os__.unmarshal_int();
		equip1 = __os__.unmarshal_int();
		equip2 = __os__.unmarshal_int();
		equip3 = __os__.unmarshal_int();
		return __os__;
	}
}
}
}
}
