/*
 * Buys extra friend slots with cash, either by asking the server through a BuySomeValue request
 * keyed 1 or, offline, by checking the local role against the shop constants. Both paths finish
 * with the same Result shape: the friend cap bought with cash and a cash figure. Offline
 * rejections use code 1, and online ones reuse the server's retcode.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{	
    public class TaskBuyFriendMaxSize : DravonixNetworkTaskBase
    {
	    /// <summary>
	    /// This key is sent in BuySomeValue and checked again on the reply; the money and sp
	    /// purchase tasks use 4 and 2 for the same message.
	    /// </summary>
	    private const int BuyFriendMaxSize = 1;

        public TaskBuyFriendMaxSize()
        {
        }

        public class Result
        {
			public int friendMaxByCoin;
			public int coinCost;
        }

        public override void LocalDebugRun()
        {
            // The Length test runs first so the [0] read never happens on an empty cost array.
            // With cash 40 against a first cost of 50, the task goes to the else branch and
            // rejects.
            if (  (0 < Config.shopconst.extend_friend_slot_size_cost.Length) 
               && (Bean<GameData>.Instance.net.role.cash >= Config.shopconst.extend_friend_slot_size_cost[0]))
            {
				//if next friend_max_by_cash > max_extend_friend_max_size
				if (Bean<GameData>.Instance.net.role.friend_max_by_cash + Config.shopconst.extend_friend_slot_size_number > Config.shopconst.extend_friend_slot_max_size)
				{
					SetFinishReject(1);
					return;
				}
				//else
				var coinCost = Bean<RoleMan>.Instance.NextExtendFriendSizeCash();
                // friendMaxByCoin is the current cash-bought cap plus one step. With a cap of 10,
                // a step of 5 and a maximum of 20 it reports 15; a cap of 20 would have exceeded
                // the maximum and been rejected above.
                SetFinishAccept(new Result 
				{ 
					friendMaxByCoin = Bean<GameData>.Instance.net.role.friend_max_by_cash + Config.shopconst.extend_friend_slot_size_number,
					coinCost = coinCost
                });
            }
			else
			{
				SetFinishReject(1);
			}
        }

        protected override void RemoteTaskBegin()
        {
			BeginCommit(TransactionType.BUY_SOME_VALUE);
            var send = new BuySomeValue
            {
                key = BuyFriendMaxSize
            };
			Send(send);
			EndCommit();
        }

        protected void OnBuySomeValue_Re(BuySomeValue_Re p)
        {
            // The reply must carry the same key that was sent before its value and cash are used.
            Global.Assert(p.key == BuyFriendMaxSize);
            if (p.retcode != 0)
            {
                SetFinishReject(p.retcode);
            }
            else
            {
			    SetFinishAccept(new Result{ 
					coinCost = p.cash,
					friendMaxByCoin = p.value,
				});
            }
        }
	}
}
