/*
 * Builds the display items for a card gallery screen from the gallery config and the player's
 * gallery data. GetGroupData wraps each gallery config entry in a CardGalleryGroup. The caller
 * must call Refresh on each group to load its award state, selection state, collected count and
 * sort key; until then the counts are zero and Icon falls back to the default sprite. A group's
 * GetGalleryData then yields one CardGalleryItem per configured member card. Each item carries the
 * group's collected count, so cards of a group with at least one collected card show their real
 * art. Clicking a group reports its id through the supplied callback, and clicking or holding a
 * card opens its card view when its state allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.Unity;

/// <summary>
/// Holds no state of its own; it hosts the group and item types and the group enumeration.
/// </summary>
public class CmdGallery
{
	/// <summary>
	/// Marks whether a group is the one currently selected on screen; Refresh sets it by comparing
	/// ids, and Status darkens every group that is not chosen.
	/// </summary>
	public enum CardGroupState
	{
		Choose = 0,
		NotChoose,
	}

	/// <summary>
	/// Lazily yields one new group per entry of Config.gallerys, in that collection's enumeration
	/// order. Each enumeration builds fresh objects, so state set by Refresh during one pass is not
	/// seen on the next. The optional action is handed to every group as its click callback.
	/// </summary>
	public IEnumerable<IDisplayIcon> GetGroupData(Action<int> action = null)
	{
		foreach (var conf in Config.gallerys.Values)
		{
			yield return new CardGalleryGroup(conf, action);
		}
	}

	public class CardGalleryGroup : IUIListDataItem, IDisplayIcon
	{
		private readonly ConfGallery confGroup;
		/// <summary>
		/// Defaults to Choose until Refresh runs, so a group that has not been refreshed shows as
		/// Normal.
		/// </summary>
		private CardGroupState state;
		private DataCardGallery.CardGalleryAwardState awardState;
		/// <summary>
		/// maxCapacity and gotNum are set only by RefreshCapacityInfo; before that GroupCountInfo
		/// reads "0/0".
		/// </summary>
		private int maxCapacity = 0;
		private int gotNum = 0;
		Action<int> onClickGroup;
		/// <summary>
		/// Set by RefreshSortNum: 0 when the award is already taken, 2 when every member is
		/// collected but the award is not taken, and 1 otherwise.
		/// </summary>
		int sortNum = 0;

		public CardGalleryGroup(ConfGallery confGroup, Action<int> clickGroup = null)
		{
			this.confGroup = confGroup;
			this.onClickGroup = clickGroup;
		}

		public string GroupName()
		{
			return Locale.L(confGroup.name);
		}
		public string GroupDesc()
		{
			return Locale.L(confGroup.desc);
		}
		public string GroupCountInfo()
		{
			// Shows collected over total; for example, 3 of 8 members collected gives "3/8".
			return string.Format("{0}/{1}", gotNum, maxCapacity);
		}

		public int GroupMaxCount()
		{
			return maxCapacity;
		}

		public int GroupGotCount()
		{
			return gotNum;
		}

		public DataCardGallery.CardGalleryAwardState GetAwardState()
		{
			return awardState;
		}

		public ConfGallery Conf
		{
			get { return confGroup; }
		}

		public int SortNum()
		{
			return sortNum;
		}

        /// <summary>
        /// Reloads every derived field from the player's gallery data, with curChooseId as the id
        /// of the selected group. The order matters because RefreshSortNum reads awardState and the
        /// counts that the earlier steps set.
        /// </summary>
        public void Refresh(int curChooseId)
        {
            awardState = Bean<GameData>.Instance.net.cardgallery.GetAwardState(confGroup.id);
            state = confGroup.id == curChooseId ? CardGroupState.Choose : CardGroupState.NotChoose;
            RefreshCapacityInfo();
            RefreshSortNum();
        }
        #region IHaveIcon implementation

        public string Icon
        {
            get
            {
                switch (state)
                {
                    case CardGroupState.Choose:
                    case CardGroupState.NotChoose:
                        // In both states, the group's own icon appears only once at least one
                        // member is collected; a group with nothing collected shows the shared
                        // default sprite.
                        return gotNum > 0 ? confGroup.icon : Config.cardconst.default_atlas_and_sprite;
                    default:
                        return Config.cardconst.default_atlas_and_sprite;
                }
            }
        }

        /// <summary>
        /// Picks the first reward kind with a positive amount, in the order cash, money, friend
        /// points, item, card. It returns that reward's display icon and puts the amount text in
        /// awardNumStr. A config with none of them yields null and an empty string. Example: cash 0
        /// and money 50 gives awardNumStr "50" and the money icon labelled "X50".
        /// </summary>
        public IDisplayIcon AwardIcon(out string awardNumStr)
        {
            awardNumStr = String.Empty;
            var icon = string.Empty;
            if (confGroup.cash > 0)
            {
                awardNumStr = confGroup.cash.ToString();
                var cashCountStr = "X" + confGroup.cash.ToString();
                return Config.systemicons[SystemIconType.ICON_LARGE_CASH].ToDisplayIconEx(null, cashCountStr, false, false);
            }
            else if (confGroup.money > 0)
            {
                awardNumStr = confGroup.money.ToString();
                var moneyCountStr = "X" + confGroup.money.ToString();
                return Config.systemicons[SystemIconType.ICON_LARGE_MONEY].ToDisplayIconEx(null, moneyCountStr, false, false);
            }
            else if (confGroup.friendpoint > 0)
            {
                awardNumStr = confGroup.friendpoint.ToString();
                var friendPointCountStr = "X" + confGroup.friendpoint.ToString();
                return Config.systemicons[SystemIconType.ICON_LARGE_FRIEND_POINT].ToDisplayIconEx(null, friendPointCountStr, false, false);
            }
            else if (confGroup.item_id > 0)
            {
                // A missing item config leaves the icon and name null instead of failing; the
                // count text still comes from the group config.
                var confItem = Config.Get<ConfItem>(confGroup.item_id);
                awardNumStr = confGroup.item_count.ToString();
                icon = confItem != null ? confItem.icon : null;
                var itemCountStr = confGroup.item_count.ToString();
                return IconUtils.ToDisplayIconEx(icon, confItem != null ? Locale.L(confItem.name) : null, itemCountStr, false, false);
            }
            else if (confGroup.card_id > 0)
            {
                var confCard = Config.Get<ConfCard>(confGroup.card_id);
                // Card rewards show a level instead of a count; for example, card_level 5 gives
                // "Lv.5".
                awardNumStr = String.Format("Lv.{0}", confGroup.card_level.ToString());
                icon = confCard != null ? Config.Get<ConfCard>(confGroup.card_id).icon : null;
                return IconUtils.ToDisplayIconEx(icon, confCard != null ? confCard.Name : null, null, false, false);
            }

            return null;
        }
        /// <summary>
        /// Unselected groups are darkened so the chosen group stands out.
        /// </summary>
        public virtual DisplayIconStatus Status
        {
            get
            {
                switch (state)
                {
                    case CardGroupState.Choose:
                        return DisplayIconStatus.Normal;
                    case CardGroupState.NotChoose:
                        return DisplayIconStatus.Darken;
                default:
                        return DisplayIconStatus.Normal;
                }
            }
        }

        public string CenterInfo
        {
            get
            {
                return null;
            }
        }

        public string BottomInfo
        {
            get
            {
                return null;
            }
        }

        public CardFlag CardFlag
        {
            get
            {
                return CardFlag.CARD_FLAG_NULL;
            }
        }

        public CardColor CardColor
        {
            get
            {
                return CardColor.CARD_COLOR_NULL;

            }
        }

        public int CardStar
        {
            get
            {
                return 0;
            }
        }

        public CellType CellType
        {
            get
            {
				switch (state)
				{
                    case CardGroupState.Choose:
                    case CardGroupState.NotChoose:
                        return CellType.CELL_TYPE_ANY;
                    default:
						return CellType.CELL_TYPE_ANY;
                }
            }
        }

        #endregion

        #region IUIListItem implementation

        /// <summary>
        /// Reports the group's config id through the callback given at construction; with no
        /// callback, a click does nothing.
        /// </summary>
        public void OnClick()
        {
            switch (state)
            {
                case CardGroupState.Choose:
                case CardGroupState.NotChoose:
                    if (onClickGroup != null)
                    {
                        onClickGroup(confGroup.id);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Groups have no hold or hover behaviour.
        /// </summary>
        public bool OnHold()
        {
            return false;
        }

        public bool OnHoldHover(bool isHover)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Yields items in the config's member order and skips ids that have no card config. Each
        /// item gets the gotNum from the last RefreshCapacityInfo, so call Refresh first; otherwise
        /// every Invisible card shows the default sprite.
        /// </summary>
        public IEnumerable<CardGalleryItem> GetGalleryData()
        {
            if (confGroup != null)
            {
                for (int i = 0; i < confGroup.members.Length; ++i)
                {
                    var card = Config.Get<ConfCard>(confGroup.members[i]);
                    if (card != null)
                    {
                        yield return new CardGalleryItem(card, gotNum);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the members whose gallery state is Got. Ids without a card config still count
        /// toward maxCapacity, whereas GetGalleryData skips them. Example: 5 members, of which 2
        /// are Got, gives gotNum 2 and maxCapacity 5.
        /// </summary>
        public void RefreshCapacityInfo()
        {
            maxCapacity = confGroup.members.Length;
            gotNum = 0;
            for (int i = 0; i < maxCapacity; i++)
            {
                var state = Bean<GameData>.Instance.net.cardgallery.GetState(confGroup.members[i]);
                if (state == DataCardGallery.CardGalleryState.Got)
                {
                    gotNum++;
                }
            }
        }

        /// <summary>
        /// Must run after awardState and the counts are current. Example: with the award not yet
        /// Got, 5 of 5 collected gives 2 and 3 of 5 gives 1. A Got award gives 0 whatever the
        /// counts, and a group with no members and no Got award gives 2.
        /// </summary>
        public void RefreshSortNum()
        {
            if (awardState == DataCardGallery.CardGalleryAwardState.Got)
            {
                sortNum = 0;
            }
            else
            {
                sortNum = (gotNum == maxCapacity) ? 2 : 1;
            }
        }

    }

	/// <summary>
	/// A single card cell. Its gallery state is read once in the constructor, so a new item must be
	/// created to show later changes.
	/// </summary>
	public class CardGalleryItem : IUIListDataItem, IDisplayIcon
	{
		private readonly ConfCard card;
		private readonly DataCardGallery.CardGalleryState state;
		/// <summary>
		/// The owning group's collected count at creation; any value above zero reveals Invisible
		/// cards.
		/// </summary>
		private readonly int groupGotNum;

		public CardGalleryItem(ConfCard card, int gotNum)
		{
			this.card = card;
			this.groupGotNum = gotNum;
			state = Bean<GameData>.Instance.net.cardgallery.GetState(card.id);
		}

        #region IHaveIcon implementation

        /// <summary>
        /// Visible and Got cards show their own art. Invisible cards show it only when the group
        /// has a collected card, and otherwise show the default sprite.
        /// </summary>
        public string Icon
        {
            get
            {
                switch (state)
                {
                    case DataCardGallery.CardGalleryState.Visible:
                    case DataCardGallery.CardGalleryState.Got:
                        return card.icon;
                    case DataCardGallery.CardGalleryState.Invisible:
                        return groupGotNum > 0 ? card.icon : Config.cardconst.default_atlas_and_sprite;
                    default:
                        return Config.cardconst.default_atlas_and_sprite;
                }
            }
        }

        /// <summary>
        /// Got cards are Normal. Visible cards, and Invisible cards in a group with a collected
        /// card, are Transparent. Invisible cards in a group with none stay Normal over the default
        /// sprite.
        /// </summary>
        public DisplayIconStatus Status
        {
            get
            {
                switch (state)
                {
                    case DataCardGallery.CardGalleryState.Got:
                        return DisplayIconStatus.Normal;
                    case DataCardGallery.CardGalleryState.Invisible:
                        return groupGotNum > 0 ? DisplayIconStatus.Transparent : DisplayIconStatus.Normal;
                    case DataCardGallery.CardGalleryState.Visible:
                        return DisplayIconStatus.Transparent;
                    default:
                        return DisplayIconStatus.Normal;
                }
            }
        }

        public string CenterInfo
        {
            get
            {
                return null;
            }
        }

        public string BottomInfo
        {
            get
            {
                return Locale.L("mainmenu.cardgallery.corner", card.card_number);
            }
        }

        public CardFlag CardFlag
        {
            get
            {
                return CardFlag.CARD_FLAG_NULL;
            }
        }

        /// <summary>
        /// The card's real cell type appears only for Visible and Got cards; every other state
        /// reads as CELL_TYPE_ANY.
        /// </summary>
        public CellType CellType
        {
            get
            {
                switch (state)
                {
                    case DataCardGallery.CardGalleryState.Visible:
                    case DataCardGallery.CardGalleryState.Got:
                        return card.cell_type;
                    default:
                        return CellType.CELL_TYPE_ANY;
                }
            }
        }

        public CardColor CardColor
        {
            get
            {
                return card.GetCardColor();
            }
        }

        public int CardStar
        {
            get
            {
                return card.star;
            }
        }

        #endregion

        #region IUIListItem implementation

        /// <summary>
        /// A tap behaves exactly like a hold.
        /// </summary>
        public void OnClick()
        {
            OnHold();
        }

        /// <summary>
        /// Opens the advance card view on a display card built from the config. This happens for
        /// Visible and Got cards, and for Invisible cards in a group with a collected card; any
        /// other case does nothing but still returns true.
        /// </summary>
        public bool OnHold()
        {
            switch (state)
            {
                case DataCardGallery.CardGalleryState.Visible:
                case DataCardGallery.CardGalleryState.Got:
                    Bean<SceneMainMenu>.Instance.NavigatorAdvanceCardView(
                        Bean<CardMan>.Instance.MakeFakeCardForDisplay(card));
                    break;
                case DataCardGallery.CardGalleryState.Invisible:
                    if (groupGotNum > 0)
                        Bean<SceneMainMenu>.Instance.NavigatorAdvanceCardView(
                            Bean<CardMan>.Instance.MakeFakeCardForDisplay(card));
                    break;
            }
            return true;
        }

        public bool OnHoldHover(bool isHover)
        {
            return false;
        }

        #endregion

	}
}
