/*
 * Sends a DUNGEON_LEAVE transaction for one dungeon id and finishes with the id the server sends
 * back, or rejects with its return code.
 */
using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Tells the server the role is out of the dungeon's fight.
    /// </summary>
    public class TaskDungeonLeave : DravonixNetworkTaskBase
    {
        private readonly int dungeonId;

        public TaskDungeonLeave(int dungeonId)
        {
            this.dungeonId = dungeonId;
        }

        public override void LocalDebugRun()
        {
            // Offline, the task is accepted at once with the same id it was given.
            SetFinishAccept(dungeonId);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.DUNGEON_LEAVE);
            Send(new DungeonLeave { dungeonid = dungeonId });
            EndCommit();
        }

        protected void OnDungeonLeave_Re(DungeonLeave_Re re)
        {
            if (re.retcode != 0)
            {
                SetFinishReject(re.retcode);
                return;
            }
            SetFinishAccept(re.dungeonid);
        }
    }
}
