/*
 * Buys in-game money with cash through a BuySomeValue request keyed 4, or offline by comparing the
 * local cash with the price the caller passes in. Either path finishes with a Result of money and
 * coin_cost, or rejects.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
    public class TaskBuyMoney : DravonixNetworkTaskBase
    {
		private const int BUY_MONEY = 4;
		/// <summary>
		/// This is the cash price given by the caller. Only the offline path reads it; the server
		/// request carries just the key.
		/// </summary>
		private int cashNeed;

        public TaskBuyMoney(int cashNeed)
        {
			this.cashNeed = cashNeed;
        }

        public class Result
        {
			public int money;
			public int coin_cost;
        }

        public override void LocalDebugRun()
        {
            // With cash 100, cashNeed 30, money 500 and a buy_money_value of 1000, the result is
            // money 1500 and coin_cost 70. Cash below cashNeed rejects with 1.
            if (Bean<GameData>.Instance.net.role.cash >= cashNeed)
            {
                // Offline mode reports the balances after the purchase.
                SetFinishAccept(new Result { money = Bean<GameData>.Instance.net.role.money + Config.shopconst.buy_money_value, coin_cost = Bean<GameData>.Instance.net.role.cash - cashNeed });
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
                key = BUY_MONEY
            };
			Send(send);
			EndCommit();
        }

        protected void OnBuySomeValue_Re(BuySomeValue_Re p)
        {
            // The reply's key must be 4. Its value becomes money and its cash becomes coin_cost.
            Global.Assert(p.key == BUY_MONEY);
            if (p.retcode != 0)
            {
                SetFinishReject(p.retcode);
            }
            else
            {
			    SetFinishAccept(new Result{ 
					coin_cost = p.cash,
					money = p.value,
				});
            }
        }
    }
}
