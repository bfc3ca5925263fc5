/*
 * Pays for a revive, asking the server with a DungeonResurge message or, offline, choosing the
 * payment locally. The offline path prefers the configured alternative item and falls back to
 * cash, rejecting with 1 when neither is enough. The Result names which was spent, how much, and
 * for items which item id.
 */
using LANRAREL;
using System;
using System.Linq;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
    public class TaskBuyRevive : DravonixNetworkTaskBase
    {
		/// <summary>
		/// The declared order gives ITEM the value 0 and COIN the value 1, and the reply's numeric
		/// cost_type is cast onto these.
		/// </summary>
		public enum TaskBuyReviveCost { ITEM, COIN }

        public TaskBuyRevive()
        { }

        public class Result
        {
			public TaskBuyReviveCost costType;//0 for item cost, 1 for coin cost
			public int costCount;
			public int costItemId;
        }

        public override void LocalDebugRun()
        {
            // The item branch leaves costType at its default, ITEM. For example, holding 2 of the
            // item when 1 is needed accepts with costCount 1 before cash is looked at.
            if (Bean<GameData>.Instance.net.items.Count(Config.fightconst.revive_alternative_item_id) >= Config.fightconst.revive_alternative_item_cost_count)
            {
				SetFinishAccept(new Result 
				{ 
				    costCount = Config.fightconst.revive_alternative_item_cost_count,
					costItemId = Config.fightconst.revive_alternative_item_id,
				});
                return;
            }
            //else
            if (Bean<GameData>.Instance.net.role.cash >= Config.shopconst.revive_cost)
            { 
                SetFinishAccept(new Result 
				{ 
					costType = TaskBuyReviveCost.COIN,
					costCount = Config.shopconst.revive_cost,
				});
                return;
            }
            //else
            SetFinishReject(1);
        }

        protected override void RemoteTaskBegin()
        {
			BeginCommit(TransactionType.DUNGEON_RESURGE);
            Send(new DungeonResurge());
			EndCommit();
        }

        protected void OnDungeonResurge_Re(DungeonResurge_Re p)
        {
            if (p.retcode != 0)
            {
                SetFinishReject(p.retcode);
            }
            else
            {
			    // cost_type is cast directly, so a value other than 0 or 1 still casts but matches
			    // neither named member.
			    SetFinishAccept(new Result{
					costType = (TaskBuyReviveCost)p.cost_type,
			    	costCount = p.cost_value,
					costItemId = p.cost_item_id,
				});
            }
        }

        /// <summary>
        /// Overrides the base check to answer false for every ServerNotify this task sees.
        /// </summary>
        protected override bool NeedReboot(ServerNotify serverNotify)
        {
            return false;
        }
    }
}
