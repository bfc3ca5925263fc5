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
