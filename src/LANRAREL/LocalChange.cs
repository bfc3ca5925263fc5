/*
 * Carries an IntVector of tutorial values and a GTeam, written and read in that order. Clone
 * copies both through their own Clone methods.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm.Data;
using LANRAREL;
namespace LANRAREL
{
namespace Realm
{
public class LocalChange : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 92;
	
	public LANRAREL.Common.IntVector tutorials;
	public LANRAREL.Realm.Data.GTeam team;
	
	/// <summary>
	/// Request type 92; its reply is LocalChange_Re, type 93.
	/// </summary>
	public LocalChange() : base(PROTOCOL_TYPE, 4096, 1)
	{
		tutorials = new LANRAREL.Common.IntVector();
		team = new LANRAREL.Realm.Data.GTeam();
	}
	
	public override object Clone()
	{
		return new LocalChange() { tutorials = (LANRAREL.Common.IntVector)tutorials.Clone(), team = (LANRAREL.Realm.Data.GTeam)team.Clone() };
	}
	
	public override Common.OctetsStream marshal(Common.OctetsStream __os__)
	{
		__os__.marshal(tutorials);
		__os__.marshal(team);
		return __os__;
	}
	
	public override Common.OctetsStream unmarshal(Common.OctetsStream __os__)
	{
		// Both fields are filled in place, so the IntVector and GTeam created by the constructor
		// must be present when this runs.
		__os__.unmarshal(tutorials);
		__os__.unmarshal(team);
		return __os__;
	}
}
}
}
