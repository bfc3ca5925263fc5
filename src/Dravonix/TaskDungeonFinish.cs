using System.Collections.Generic;
using System.Linq;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// Tells the server how the fight in the dungeon ended. The server takes the role out of the
    /// dungeon; a win clears it, records its stars and brings the battles' drops and the
    /// dungeon's money. The answer also holds the role's place in the dungeon's ranking and what
    /// the server found wrong with the fight, if anything.
    /// </summary>
    public class TaskDungeonFinish : DravonixNetworkTaskBase
    {
        private readonly int dungeonId;
        private readonly int fightId;
        private readonly bool win;
        private readonly bool isDebug;
        private readonly DataFightLog log;
        private readonly DataFightResult result;

        public TaskDungeonFinish(int dungeonId, int fightId, bool win, bool isDebug, DataFightLog log, DataFightResult result)
        {
            Global.Assert(log != null && result != null);
            this.dungeonId = dungeonId;
            this.fightId = fightId;
            this.win = win;
            this.isDebug = isDebug;
            this.log = log;
            this.result = result;
        }

        /// <summary>
        /// GameFightResult tells its failure, and starts the game again.
        /// </summary>
        public override bool IsSilent
        {
            get { return true; }
        }

        public class Result
        {
            public int dungeonId;
            /// <summary>
            /// The stars the role has got in the dungeon, with this fight's.
            /// </summary>
            public DungeonStatus status;
            /// <summary>
            /// The role's money after the reward.
            /// </summary>
            public int money;
            /// <summary>
            /// The money the win brought.
            /// </summary>
            public int extraMoney;
            /// <summary>
            /// The items the win brought.
            /// </summary>
            public List<DataItem> items = new List<DataItem>();
            /// <summary>
            /// The role's place in the dungeon's ranking, and the place just ahead of it.
            /// </summary>
            public GRankItem rank = new GRankItem();
            public GRankItem nextRank = new GRankItem();
            public bool validationSuccess;
            public int validationFlags;
            public string validationMessage = string.Empty;
        }

        /// <summary>
        /// Without a server the win is rewarded from the config as the server would, and there
        /// is no ranking.
        /// </summary>
        public override void LocalDebugRun()
        {
            GameData data = Bean<GameData>.Instance;
            ConfDungeon conf = Config.Get<ConfDungeon>(dungeonId);
            var r = new Result
            {
                dungeonId = dungeonId,
                status = data.net.dungeon.GetStars(dungeonId),
                money = data.net.role.money,
                validationSuccess = true,
            };
            if (win)
            {
                r.status |= result.status | DungeonStatus.DUNGEON_STATUS_STAR_1;
                r.extraMoney = conf.award_money + result.money;
                r.money += r.extraMoney;
                if (conf.drop_item != 0 && conf.drop_count > 0 && conf.battles.Length > 0)
                {
                    r.items.Add(new DataItem(conf.drop_item, conf.drop_count * conf.battles.Length));
                }
            }
            SetFinishAccept(r);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.DUNGEON_FINISH);
            Send(new DungeonFinish
            {
                dungeonid = dungeonId,
                fightid = fightId,
                win = win ? 1 : 0,
                isdebug = isDebug ? 1 : 0,
                status = (int)result.status,
                rounds = result.rounds,
                movecount = log.actions.Count(a => a is DataFightLogActionMoveCell),
                money = result.money,
            });
            EndCommit();
        }

        protected void OnDungeonFinish_Re(DungeonFinish_Re re)
        {
            if (re.retcode != 0)
            {
                SetFinishReject(re.retcode);
                return;
            }
            var r = new Result
            {
                dungeonId = re.dungeonid,
                status = (DungeonStatus)re.status,
                money = re.money,
                extraMoney = re.extra_money,
                rank = re.rank,
                nextRank = re.next_rank,
                validationSuccess = re.validation_success != 0,
                validationFlags = re.validation_flags,
                validationMessage = re.validation_message,
            };
            foreach (GItem item in re.items)
            {
                r.items.Add(NetDataUtil.ToItem(item));
            }
            SetFinishAccept(r);
        }
    }
}
