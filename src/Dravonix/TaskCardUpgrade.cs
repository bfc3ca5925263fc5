using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Levels a card up count times at once for the money that those level ups take in all; the
    /// result is the card as the server has it after them.
    /// </summary>
    public class TaskCardUpgrade : DravonixNetworkTaskBase
    {
        // The server's codes for a refusal.
        private const int CannotPay = 1;
        private const int LimitReached = 2;
        private const int NotFound = 3;

        private readonly long serial;
        private readonly int moneyCost;
        private readonly int count;
        private readonly GameData data = Bean<GameData>.Instance;

        public TaskCardUpgrade(long serial, int moneyCost, int count)
        {
            this.serial = serial;
            this.moneyCost = moneyCost;
            this.count = count;
        }

        public class Result
        {
            public DataCard upgraded;
            public int costMoney;
        }

        /// <summary>
        /// Without a server the client's own check stands: the card must be there, below its
        /// highest level after the level ups, and the role must have the money.
        /// </summary>
        public override void LocalDebugRun()
        {
            DataCard card;
            if (!data.net.card.cards.TryGetValue(serial, out card))
            {
                SetFinishReject(NotFound);
                return;
            }
            DataCard upgraded = new DataCard(card.serial, card.id, card.lv + count, 0, card.card_evolve, card.card_equipe_slot1, card.card_equipe_slot2, card.card_equipe_slot3, card.card_equipe_slot4);
            if (count < 1 || upgraded.lv - 1 >= data.net.role.LevelMax)
            {
                SetFinishReject(LimitReached);
            }
            else if (data.net.role.money < moneyCost)
            {
                SetFinishReject(CannotPay);
            }
            else
            {
                SetFinishAccept(new Result { upgraded = upgraded, costMoney = moneyCost });
            }
        }

        protected override void RemoteTaskBegin()
        {
            var gCardId = NetDataUtil.ToGCardId(serial);
            Global.Assert(gCardId != null);
            BeginCommit(TransactionType.CARD_UPGRADE);
            Send(new CardUpgrade
            {
                id = gCardId,
                money = moneyCost,
                count = count,
            });
            EndCommit();
        }

        private void OnCardUpgrade_Re(CardUpgrade_Re re)
        {
            SetFinishAccept(new Result
            {
                upgraded = NetDataUtil.ToCard(re.card),
                costMoney = re.money,
            });
        }
    }
}
