/*
 * Enters a dungeon described by a DungeonCreateParam. Online, one DungeonEnter carries the team,
 * the optional partner, the region and dungeon ids, the role's current spirit and its last update
 * time; the reply's dungeon, team and spirit values fill the Result. Offline, DungeonMan checks
 * the dungeon and generates it, and the spirit left is computed locally. Both paths pass the
 * caller's partner through unchanged.
 */
using System;
using LANRAREL;
using LANRAREL.Marshal;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
	public class TaskDungeonStart : DravonixNetworkTaskBase
	{
		private readonly DungeonCreateParam createParam;
		private readonly GameData data = Bean<GameData>.Instance;
		private readonly DungeonMan dungeon = Bean<DungeonMan>.Instance;

		public TaskDungeonStart(DungeonCreateParam createParam)
		{
			// A null parameter is caught here, before either run path dereferences it.
			Global.Assert(createParam != null);
			this.createParam = createParam;
		}

		public class Result
		{
		    public DataDungeon dungeon;
			public DataRoleTeam team;
		    public DataFriend friend;
		    public int sp_now;
		    public long last_sp_update;
		}

		public override void LocalDebugRun()
		{
			Global.Assert(data.HasRole);
			Global.Assert(dungeon.CanStart(createParam.Dungeon));
			// nextserial is passed by ref, so generating the dungeon may advance the local card
			// serial counter.
			var dungeonInstance = dungeon.GenerateDungeonLocalDebug(createParam, ref data.net.card.nextserial);
			Global.Assert(dungeonInstance != null);
			
			var confDungeon = createParam.dungeon.Dungeon;

			// The offline Result leaves team null. With sp 30 and a final cost of 6, sp_now is 24.
			// When sp was full the update time restarts at the current time; otherwise the stored
			// time is kept.
			SetFinishAccept(new Result
			{
				dungeon = dungeonInstance,
				friend = createParam.partner,
				sp_now = data.net.role.sp - dungeon.CalculateFinalSpCost(confDungeon),
				last_sp_update = data.net.role.IsSpFull ? TimeMan.Instance.CurTime() : data.net.role.last_sp_update,
			});
		}

		protected override void RemoteTaskBegin()
		{
			Global.Assert(data.HasRole);

			// With no partner, an empty GRoleInfo is sent in its place.
			var partner = createParam.partner != null ? NetDataUtil.ToGRoleInfo(createParam.partner) : new GRoleInfo();

			BeginCommit(TransactionType.DUNGEON_ENTER);
            Send(new DungeonEnter
			{
			   team = NetDataUtil.ToGTeam(createParam.team),
			   partner = partner,
			   regionid = createParam.dungeon.regionid,
			   dungeonid = createParam.dungeon.dungeonid,

			   spirit = data.net.role.sp,
			   last_update_spirit_time = data.net.role.last_sp_update,
			});
			EndCommit();
		}

		private void OnDungeonEnter_Re(DungeonEnter_Re re)
		{
		    // The partner's main card, when there is a partner, goes into the generated dungeon
		    // together with the reply's fight id.
		    var gen_dungeon = NetDataUtil.ToGeneratedDungeon(re.dungeon, re.fightid, createParam.partner != null ? createParam.partner.main_card : null);
			// This check only logs. When sp was full and the server's update time is more than 5
			// seconds from local time, for example 8 seconds, a warning records the gap; the
			// reply's values are still used.
			if (data.net.role.IsSpFull && Math.Abs(re.last_update_spirit_time - TimeMan.Instance.CurTime()) > 5) //sp 5s
            {
				LogMan.Warning("re.last_update_spirit_time - TimeMan.Instance.CurTime() = {0}", re.last_update_spirit_time - TimeMan.Instance.CurTime());
            }
		    SetFinishAccept(new Result 
		    { 
			    team = NetDataUtil.ToTeamData(re.team),
                friend = createParam.partner,
			    dungeon = gen_dungeon,
				sp_now = re.spirit,
				last_sp_update = re.last_update_spirit_time,
		    });
		}
	}
}
