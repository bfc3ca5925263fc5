using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// A mark on a card's icon.
    /// </summary>
    public enum CardFlag
    {
        CARD_FLAG_NULL,
        /// <summary>
        /// The card is in the role's team.
        /// </summary>
        CARD_FLAG_TEAM,
    }

    /// <summary>
    /// The colour of a card's frame, by its stars: one star white up to five stars orange.
    /// </summary>
    public enum CardColor
    {
        CARD_COLOR_NULL,
        CARD_COLOR_WHITE,
        CARD_COLOR_GREEN,
        CARD_COLOR_BLUE,
        CARD_COLOR_PURPLE,
        CARD_COLOR_ORANGE,
    }

    // Why a card cannot level up is a Result (CardSerialNotExist...); this names the one that lets it.
    public static class CardCantUpgradeReason
    {
        public const Result can_upgrade = Result.Success;
    }

    public class TeamMan : Bean<TeamMan>
    {
        public DataRoleTeam DefaultTeam
        {
            get { return Bean<GameData>.Instance.net.team; }
        }
    }

    /// <summary>
    /// The role's cards as the screens see them.
    /// </summary>
    public class CardMan : Bean<CardMan>
    {
        /// <summary>
        /// After the role's cards or team changed.
        /// </summary>
        public event Action OnCardChange;

        /// <summary>
        /// Tells the screens that show cards that the cards or the team changed.
        /// </summary>
        public void BroadCastChangeEvent()
        {
            if (OnCardChange != null)
            {
                OnCardChange();
            }
        }

        private static DataNet Net
        {
            get { return Bean<GameData>.Instance.net; }
        }

        /// <summary>
        /// A card of the config at level 1 that the role does not own (serial 0), to be looked at.
        /// </summary>
        public DataCard MakeFakeCardForDisplay(ConfCard conf)
        {
            return new DataCard(0, conf.id, 1, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Whether the role's card can go one level up now: it is there, below its highest level,
        /// and the role has the money.
        /// </summary>
        public Result CanUpgradeCard(long serial)
        {
            DataCard card;
            if (!Net.card.cards.TryGetValue(serial, out card))
            {
                return Result.CardSerialNotExist;
            }
            if (card.IsMaxLevel)
            {
                return Result.CardLevelUpHasReachedMaxLevel;
            }
            if (Net.card.GetUpgradeCost(serial) > Net.role.money)
            {
                return Result.CardLevelUpNotEnoughMoney;
            }
            return Result.Success;
        }

        /// <summary>
        /// Levels the card up count times for moneyCost in all; on accept the server's card takes
        /// the old one's place, the money is paid, and onAccept gets the result.
        /// </summary>
        public WaitResult<CommitResult> CommitUpgradeCard(long serial, int moneyCost, int count, Action<TaskCardUpgrade.Result> onAccept)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskCardUpgrade.Result>(new TaskCardUpgrade(serial, moneyCost, count), r =>
            {
                PutCard(r.upgraded);
                Net.role.money -= r.costMoney;
                if (onAccept != null)
                {
                    onAccept(r);
                }
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// Puts the item from the bag into the card's slot (0..3); an item that was there goes
        /// back to the bag.
        /// </summary>
        public WaitResult<CommitResult> CommitEquip(long serial, int index, int itemId)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskCardEquipEquip.Result>(new TaskCardEquipEquip(serial, index, itemId), r =>
            {
                DataCard old;
                int oldItem = Net.card.cards.TryGetValue(r.baseCardSerial, out old) ? old.GetEquipSlot(index) : 0;
                PutCard(r.equiped);
                AddItem(r.itemId, -1);
                AddItem(oldItem, 1);
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// Evolves the items in the card's slots for money.
        /// </summary>
        public WaitResult<CommitResult> CommitEvolveEquip(long serial)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskCardEquipEvolve.Result>(new TaskCardEquipEvolve(serial), r =>
            {
                PutCard(r.evolved);
                Net.role.money -= r.costMoney;
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// Forges one of the item from its materials in the bag, for money.
        /// </summary>
        public WaitResult<CommitResult> CommitForge(int itemId)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskCardEquipForge.Result>(new TaskCardEquipForge(itemId), r =>
            {
                Net.role.money -= r.costMoney;
                r.costItems.ForEach(i => AddItem(i.id, -i.count));
                AddItem(r.item.id, r.item.count);
                BroadCastChangeEvent();
            }, null);
        }

        public WaitResult<CommitResult> CommitSell(int itemId, int count)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskCardEquipSell.Result>(new TaskCardEquipSell(itemId, count), r =>
            {
                AddItem(r.itemId, -r.count);
                Net.role.money += r.money;
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// Uses count of the item; what it gives comes to the role, and the reply's count is what
        /// is left of the item. chooseIndex is the bonus chosen of a choose gift.
        /// </summary>
        public WaitResult<CommitResult> CommitUseItem(DataItem item, int chooseIndex, int count, Action<TaskItemUse.Result> onAccept)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskItemUse.Result>(new TaskItemUse(item, chooseIndex, count), r =>
            {
                AddItem(r.itemid, r.count - Net.items.Count(r.itemid));
                r.cards.ForEach(PutCard);
                r.items.ForEach(i => AddItem(i.id, i.count));
                DataRoleSystem role = Net.role;
                role.money += r.money;
                role.cash += r.cash;
                role.friendpoint += r.friendpoint;
                role.exp += r.exp;
                role.sp += r.sp;
                Net.vip.RefreshVipExp(Net.vip.exp + r.vip);
                if (onAccept != null)
                {
                    onAccept(r);
                }
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// Draws count times from the lottery: the draws are paid, the cards got join the role's
        /// cards, the thrown ones give their soul stones, and the items go to the bag.
        /// </summary>
        public WaitResult<CommitResult> CommitLottery(LotteryType type, int count, Action<TaskLottery.Result> onAccept)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskLottery.Result>(new TaskLottery(type, count), r =>
            {
                Net.role.cash -= r.cash;
                Net.role.friendpoint -= r.friendpoint;
                foreach (DataCard card in r.cards)
                {
                    if (card.CardAddResult.type == CardAddResult.AddTye.THROWED_BY_HIGHER_CARD)
                    {
                        AddItem(card.ConfSuite.soul_stone_item_id, card.CardAddResult.count);
                    }
                    else
                    {
                        PutCard(card);
                    }
                }
                r.items.ForEach(i => AddItem(i.id, i.count));
                if (onAccept != null)
                {
                    onAccept(r);
                }
                BroadCastChangeEvent();
            }, null);
        }

        /// <summary>
        /// The card takes the place of the role's card with its serial; new serials move the next
        /// serial on.
        /// </summary>
        private static void PutCard(DataCard card)
        {
            Net.card.cards[card.serial] = card;
            Net.card.nextserial = Math.Max(Net.card.nextserial, card.serial + 1);
        }

        /// <summary>
        /// Adds count (taken if negative) of the item to the bag; an emptied stack leaves it.
        /// </summary>
        public static void AddItem(int itemId, int count)
        {
            if (itemId == 0 || count == 0)
            {
                return;
            }
            DataItem item;
            if (!Net.items.items.TryGetValue(itemId, out item))
            {
                item = new DataItem(itemId, 0);
                Net.items.items[itemId] = item;
            }
            item.count += count;
            if (item.count <= 0)
            {
                Net.items.items.Remove(itemId);
            }
        }
    }

    /// <summary>
    /// An order of cards.
    /// </summary>
    public class CardOrder
    {
        public readonly IComparer<DataCard> Comparer;

        private CardOrder(Comparison<DataCard> comparison)
        {
            Comparer = System.Collections.Generic.Comparer<DataCard>.Create(comparison);
        }

        /// <summary>
        /// Highest level first; then by card id, then the oldest card first.
        /// </summary>
        public static readonly CardOrder OrderLevel = new CardOrder((a, b) =>
            a.lv != b.lv ? b.lv.CompareTo(a.lv) : a.id != b.id ? a.id.CompareTo(b.id) : a.serial.CompareTo(b.serial));
    }

    public static class CardUtil
    {
        /// <summary>
        /// The role's cards in the order, or in the reverse order.
        /// </summary>
        public static IEnumerable<DataCard> CardList(this DataCardSystem cards, IComparer<DataCard> order, bool reverse)
        {
            List<DataCard> list = cards.Cards.ToList();
            list.Sort(order);
            if (reverse)
            {
                list.Reverse();
            }
            return list;
        }

        /// <summary>
        /// The item id in the card's slot (0..3), 0 for none.
        /// </summary>
        public static int GetEquipSlot(this DataCard card, int index)
        {
            switch (index)
            {
                case 0:
                    return card.card_equipe_slot1;
                case 1:
                    return card.card_equipe_slot2;
                case 2:
                    return card.card_equipe_slot3;
                default:
                    return card.card_equipe_slot4;
            }
        }

        public static CardFlag GetCardFlag(this DataCard card)
        {
            return Bean<GameData>.Instance.net.team.Contains(card) ? CardFlag.CARD_FLAG_TEAM : CardFlag.CARD_FLAG_NULL;
        }

        public static CardColor GetCardColor(this ConfCard conf)
        {
            return conf.star <= 0 ? CardColor.CARD_COLOR_NULL : (CardColor)Math.Min(conf.star, (int)CardColor.CARD_COLOR_ORANGE);
        }
    }
}
