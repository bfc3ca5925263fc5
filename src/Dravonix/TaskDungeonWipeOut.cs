/*
 * Clears a dungeon by region and dungeon id. A DungeonWipe carries the ids plus the role's current
 * spirit and its last update time, and the reply supplies the generated dungeon and the new spirit
 * values. Offline, the task accepts an empty Result.
 */
using System;
using LANRAREL;
using LANRAREL.Realm;

namespace Dravonix
{
	public class TaskDungeonWipeOut : DravonixNetworkTaskBase
	{
	    private int dungeonId;
	    private int regionId;

        /// <summary>
        /// The protected parameterless constructor leaves both ids at 0, and only derived classes
        /// can use it.
        /// </summary>
        protected TaskDungeonWipeOut() { }

        public TaskDungeonWipeOut(int dungeonid, int regionid)
        {
            dungeonId = dungeonid;
            regionId = regionid;
        }

		public class Result
		{
		    public DataDungeon dungeon;
		    public int sp_now;
		    public long last_sp_update;
		}

		public override void LocalDebugRun()
		{
		    // The empty Result has a null dungeon, sp_now 0 and last_sp_update 0.
		    SetFinishAccept(new Result());
		}

		protected override void RemoteTaskBegin()
		{
			BeginCommit(TransactionType.DUNGEON_WIPE);
			var send = new DungeonWipe();
			send.dungeonid = dungeonId;
			send.regionid = regionId;
            send.spirit = Bean<GameData>.Instance.net.role.sp;
            send.last_update_spirit_time = Bean<GameData>.Instance.net.role.last_sp_update;
			Send(send);
			EndCommit();
		}

		protected void OnDungeonWipe_Re(DungeonWipe_Re re)
		{
            // Fight id 0 and no partner card are passed here, where dungeon entry passes the
            // reply's fight id and the partner's card.
            var gen_dungeon = NetDataUtil.ToGeneratedDungeon(re.dungeon, 0, null);
            // This is the same 5-second drift check as on dungeon entry; it warns only and never
            // rejects.
            if (Bean<GameData>.Instance.net.role.IsSpFull && Math.Abs(re.last_update_spirit_time - TimeMan.Instance.CurTime()) > 5) //sp 5s
            {
                LogMan.Warning("re.last_update_spirit_time - TimeMan.Instance.CurTime() = {0}", re.last_update_spirit_time - TimeMan.Instance.CurTime());
            }
		    SetFinishAccept(new Result()
			{
				sp_now = re.spirit,
				last_sp_update = re.last_update_spirit_time,
				dungeon = gen_dungeon,
			});
		}
	}
}
