/*
 * Buys spirit points with cash through a BuySomeValue request keyed 2, or offline by comparing
 * local cash with the price the caller passes. Both paths produce a Result of sp and coin_cost, or
 * reject.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{	
	//buy sp
    public class TaskBuySp : DravonixNetworkTaskBase
    {
		private const int BUY_SP = 2;
		/// <summary>
		/// This is the price from the caller, and only the offline path reads it.
		/// </summary>
		private int cashNeed;

        public TaskBuySp(int cashNeed)
        {
			this.cashNeed = cashNeed;
        }

        public class Result
        {
			public int sp;
			public int coin_cost;
        }

        public override void LocalDebugRun()
        {
            if (Bean<GameData>.Instance.net.role.cash >= cashNeed)
            {
                // Offline, sp is set to the role's SpMax, which is a refill to the cap, and
                // coin_cost is the price itself, for example 50.
                SetFinishAccept(new Result { sp = Bean<GameData>.Instance.net.role.SpMax, coin_cost = cashNeed });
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
                key = BUY_SP
            };
			Send(send);
			EndCommit();
        }

        protected void OnBuySomeValue_Re(BuySomeValue_Re p)
        {
            // The reply's key must be 2. Its value is the new sp and its cash is the coin figure.
            Global.Assert(p.key == BUY_SP);
            if (p.retcode != 0)
            {
                SetFinishReject(p.retcode);
            }
            else
            {
			    SetFinishAccept(new Result{ 
					coin_cost = p.cash,
					sp = p.value,
				});
            }
        }
    }
}
