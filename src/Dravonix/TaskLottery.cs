using System;
using System.Collections.Generic;
using System.Linq;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// The lotteries: their values are the ids of their pools (Config.activitylotteryweights).
    /// </summary>
    public enum LotteryType
    {
        LotteryType_FriendShip = 1,
        LotteryType_Cash = 2,
        LotteryType_VIP = 3,
    }

    /// <summary>
    /// How a drawn card came to the role: added, or thrown for count soul stones of its suite.
    /// </summary>
    public class CardAddResult
    {
        public enum AddTye
        {
            ADDED,
            THROWED_BY_HIGHER_CARD,
        }

        public AddTye type;
        public int count;
    }

    /// <summary>
    /// Draws one or ten times from a lottery; each draw is a card or an item from its pool. The
    /// result has the cards (each with its CardAddResult) and items drawn, and what the draws cost.
    /// </summary>
    public class TaskLottery : DravonixNetworkTaskBase
    {
        // The server's codes for a refusal.
        private const int CannotPay = 1;
        private const int NotAllowed = 4;

        private readonly LotteryType type;
        private readonly int count;
        private readonly GameData data = Bean<GameData>.Instance;

        public TaskLottery(LotteryType type, int count)
        {
            this.type = type;
            this.count = count;
        }

        public class Result
        {
            public LotteryType type;
            public readonly List<DataCard> cards = new List<DataCard>();
            public readonly List<DataItem> items = new List<DataItem>();
            public int cash;
            public int friendpoint;
        }

        /// <summary>
        /// Whether a role of the VIP level may draw from the lottery: the VIP lottery is for VIPs.
        /// </summary>
        public static bool IsOpen(LotteryType type, int vipLevel)
        {
            return type != LotteryType.LotteryType_VIP || vipLevel > 0;
        }

        /// <summary>
        /// What count draws of the lottery cost, in cash or in friend points; 0 if it has no such
        /// draw. The VIP lottery costs what the cash lottery does.
        /// </summary>
        public static int Cost(LotteryType type, int count, out bool inCash)
        {
            ConfShopConst shop = Config.shopconst;
            inCash = type == LotteryType.LotteryType_Cash || type == LotteryType.LotteryType_VIP;
            if (inCash)
            {
                return count == 1 ? shop.lottery_cash_cost : count == 10 ? shop.lottery_cash_ten_cost : 0;
            }
            if (type == LotteryType.LotteryType_FriendShip)
            {
                return count == 1 ? shop.lottery_friendship_cost : count == 10 ? shop.lottery_friendship_ten_cost : 0;
            }
            return 0;
        }

        /// <summary>
        /// The weight of the pool that a roll in [0, total weight) falls on; random(n) gives a
        /// roll in [0, n). Null for a pool without weights.
        /// </summary>
        public static ConfActivityLotteryWeight.LotteryWeight Pick(ConfActivityLotteryWeight pool, Func<int, int> random)
        {
            int total = pool.weights.Sum(w => Math.Max(w.weight, 0));
            if (total <= 0)
            {
                return null;
            }
            int roll = random(total);
            foreach (var w in pool.weights)
            {
                roll -= Math.Max(w.weight, 0);
                if (roll < 0)
                {
                    return w;
                }
            }
            return null;
        }

        /// <summary>
        /// A drawn card is thrown when the role has a card of its suite with as many stars or
        /// more; it then gives the soul stones of its suite.
        /// </summary>
        public static bool IsThrownByHigherCard(int cardId, IEnumerable<int> ownedCardIds)
        {
            ConfCard drawn = Config.Get<ConfCard>(cardId);
            return ownedCardIds.Select(id => Config.Get<ConfCard>(id, false)).Any(c => c != null && c.suite == drawn.suite && c.star >= drawn.star);
        }

        /// <summary>
        /// Without a server the draws are made here from the pool, against the role's own data.
        /// </summary>
        public override void LocalDebugRun()
        {
            bool inCash;
            int cost = Cost(type, count, out inCash);
            ConfActivityLotteryWeight pool = Config.Get<ConfActivityLotteryWeight>((int)type, false);
            if (cost <= 0 || pool == null || !IsOpen(type, data.net.vip.level))
            {
                SetFinishReject(NotAllowed);
                return;
            }
            if ((inCash ? data.net.role.cash : data.net.role.friendpoint) < cost)
            {
                SetFinishReject(CannotPay);
                return;
            }
            var result = new Result { type = type, cash = inCash ? cost : 0, friendpoint = inCash ? 0 : cost };
            var owned = data.net.card.Cards.Select(c => c.id).ToList();
            long serial = data.net.card.nextserial;
            for (int i = 0; i < count; i++)
            {
                var w = Pick(pool, n => Rand.RandomInt(0, n));
                if (w.bonus_type == ConfActivityLotteryWeight.LotteryItemBonusType.LOTTERY_ITEM_BONUS_ITEM)
                {
                    result.items.Add(new DataItem(w.bonusid, w.count));
                    continue;
                }
                bool thrown = IsThrownByHigherCard(w.bonusid, owned);
                var card = new DataCard(thrown ? 0 : serial++, w.bonusid, w.card_level, 0, 0, 0, 0, 0, 0);
                card.CardAddResult = new CardAddResult { type = thrown ? CardAddResult.AddTye.THROWED_BY_HIGHER_CARD : CardAddResult.AddTye.ADDED, count = thrown ? card.ConfSuite.soul_stone_count : 0 };
                owned.Add(w.bonusid);
                result.cards.Add(card);
            }
            SetFinishAccept(result);
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.LOTTERY);
            Send(new Lottery
            {
                type = (int)type,
                count = count,
            });
            EndCommit();
        }

        private void OnLottery_Re(Lottery_Re re)
        {
            var result = new Result { type = (LotteryType)re.type, cash = re.cash, friendpoint = re.friendpoint };
            for (int i = 0; i < re.cards.Count; i++)
            {
                DataCard card = NetDataUtil.ToCard(re.cards[i]);
                int thrown = i < re.thrown.Count ? re.thrown[i] : 0;
                card.CardAddResult = new CardAddResult { type = thrown > 0 ? CardAddResult.AddTye.THROWED_BY_HIGHER_CARD : CardAddResult.AddTye.ADDED, count = thrown };
                result.cards.Add(card);
            }
            foreach (GItem item in re.items)
            {
                result.items.Add(NetDataUtil.ToItem(item));
            }
            SetFinishAccept(result);
        }
    }
}
