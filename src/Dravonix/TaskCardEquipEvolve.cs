/*
 * Evolves a card's equipment by serial. It sends a CardItemEvolve with the converted card id and
 * returns the evolved card and the money cost from the reply. LocalDebugRun has an empty body.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
	public class TaskCardEquipEvolve : DravonixNetworkTaskBase
	{
		private long baseCardSerial;
        private GameData data = Bean<GameData>.Instance;

		public TaskCardEquipEvolve(long baseCardSerial)
		{
			this.baseCardSerial = baseCardSerial;
		}

		public class Result
		{
			public long baseCardSerial;
			public DataCard evolved;
			public int costMoney;
		}

		public override void LocalDebugRun()
		{ }

		protected override void RemoteTaskBegin()
		{
		    // The conversion must yield a non-null id before the transaction is opened.
		    var gCardId = NetDataUtil.ToGCardId(baseCardSerial);
		    Global.Assert(gCardId != null);
			BeginCommit(TransactionType.CARD_EQUIP_EVOLVE);
            Send(new CardItemEvolve
			{  
				id = gCardId,
			});
			EndCommit();
		}

		private void OnCardItemEvolve_Re(CardItemEvolve_Re re)
		{
			Global.Assert(data.HasRole);
            var dataCard = NetDataUtil.ToCard(re.card);

            // baseCardSerial is the one this task was built with, not read from the reply.
            // costMoney is the reply's money.
            SetFinishAccept(new Result 
            {
				baseCardSerial = baseCardSerial,
				evolved = dataCard,
				costMoney = re.money,
            });
		}
	}
}
