/*
 * Icon-list command for choosing battle team members from the player's cards. It caches which slot
 * each team card occupies and whether any open slot is empty. That cache drives the display:
 * members are darkened, cards that cannot join are faded and members are numbered by slot. It also
 * decides whether a click toggles a card. Each toggle edits the team data and UI, refreshes the
 * cache, then saves the team and notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

public class CmdSelectTeamMember : CmdIconListSelection
{
    /// <summary>
    /// Maps a card serial to its team slot index. UpdateTeamInfo rebuilds it after every team
    /// change so lookups stay in step with dataTeam.
    /// </summary>
    private readonly Dictionary<long, int> teamPositions = new Dictionary<long, int>();
    private bool teamHasSlots;
    /// <summary>
    /// Per-slot open flags. There must be at least TeamSize entries, because both UpdateTeamInfo
    /// and OnToggleCard index every slot.
    /// </summary>
    private readonly bool[] isSlotOpen;
    private GUIBattleTeam uiTeam;
    private DataRoleTeam dataTeam;
    public CmdSelectTeamMember(GUIBattleTeam uiTeam, DataRoleTeam dataTeam, bool[] isSlotOpen)
    {
        this.uiTeam = uiTeam;
        this.dataTeam = dataTeam;
        this.isSlotOpen = isSlotOpen;
        UpdateTeamInfo();
    }

    private void UpdateTeamInfo()
    {
        teamHasSlots = false;
        teamPositions.Clear();
        // Example: in a three-slot team with members in slots 0 and 2 and slot 1 empty and open,
        // the map holds two serials and teamHasSlots is true. If slot 1 were closed, teamHasSlots
        // would stay false.
        for (int i = 0; i < GUIBattleTeam.TeamSize; ++i)
        {
            var card = dataTeam.Member(i);
            if (card != null)
            {
                teamPositions[card.serial] = i;
            }
            else if (isSlotOpen[i])
            {
                teamHasSlots = true;
            }
        }
    }

    public void NotifyDataItemChange()
    {
        base.NotifyDataItemChange();
    }


    public override string Title
    {
        get { return Dravonix.Locale.L("mainmenu.cardlist.select"); }
    }

    public DisplayIconStatus GetCardStatus(DataCard item)
    {
        // Members are darkened. Non-members look normal while an open slot is free and turn
        // transparent once the team is full.
        if (dataTeam.Contains(item))
            return DisplayIconStatus.Darken;
        return teamHasSlots ? DisplayIconStatus.Normal : DisplayIconStatus.Transparent;
    }

    public Action OnClick(DataCard item)
    {
        return () =>
                   {
                       // Clicks on non-members are ignored when no open slot is free, which
                       // matches their transparent status.
                       if (dataTeam.Contains(item) || teamHasSlots)
                       {
                           OnToggleCard(item, UIList.lastHitObjectPosition);
                       }
                   };
    }

    public string GetOverlayText(DataCard card)
    {
        if (!teamPositions.ContainsKey(card.serial))
            return null;
        // Slots are 0-based, so a card in slot 0 shows the overlay 1.
        var pos = teamPositions[card.serial];
        return (pos + 1).ToString();
    }

    public void OnToggleCard(DataCard item, Vector3 pos)
    {
        if (dataTeam.Contains(item.serial))
        {
            var index = teamPositions[item.serial];
            dataTeam.SetMember(index, 0);
            uiTeam.SetTeamCard(index, true, pos);
            UpdateTeamInfo();
        }
        else
        {
            // Adding fills the first empty open slot. If none exists the team stays unchanged, but
            // the save and notifications below still run.
            for (int i = 0; i < GUIBattleTeam.TeamSize; ++i)
                if (dataTeam.Member(i) == null && isSlotOpen[i])
                {
                    dataTeam.SetMember(i, item.serial);
                    uiTeam.SetTeamCard(i, false, pos);
                    UpdateTeamInfo();
                    break;
                }
        }
        Bean<GameData>.Instance.localchange.team = dataTeam;
        Bean<UserMan>.Instance.WriteData();
        Bean<CardMan>.Instance.BroadCastChangeEvent();
        NotifyDataItemChange();
    }

    public override IEnumerable<object> GetOrders()
    {
        return null;
    }

    public override string GetOrderText(object order)
    {
        return string.Empty;
    }

    public override IEnumerable<IDisplayIcon> GetData()
    {
        SeparatorLocation = -1;
        var cardlist = GetCards();
        foreach (var card in GetCards())
        {
            yield return
                card.ToDisplayIconEx(
                GetOverlayText(card), card != null ? Dravonix.Locale.L("mainmenu.team.card.lv", card.lv) : string.Empty, 
                false, false, card.Conf.star,
                    card.GetCardFlag(), card.Conf.GetCardColor(),
                    GetCardStatus(card), OnClick(card));
        }
        // Pads the list with placeholder icons up to ten entries: seven cards add three
        // placeholders, twelve add none.
        for (int i = cardlist.Count(); i < 10; i++ )
        {
            yield return Singleton<NullDisplayCard>.Instance;
        }
    }

    protected override IEnumerable<IDisplayIcon> GetDataUnordered()
    {
        return null;
    }

    public override IComparer<IDisplayIcon> GetOrderComparer(object order)
    {
        return null;
    }

    public IEnumerable<DataCard> GetCards()
    {
        // Debug and editor builds list every card in the collection, sorted by level. Other builds
        // use CardList with the same comparer and a false flag.
        if (PlatformInfo.IsDebugBuild || PlatformInfo.IsEditor)
        {
            List<DataCard> cardlist = new List<DataCard>();
            foreach (var d in Bean<GameData>.Instance.net.card.cards.Values)
            {
                cardlist.Add(d);
            }
            cardlist.Sort(CardOrder.OrderLevel.Comparer);
            return cardlist;
        }
        return Bean<GameData>.Instance.net.card.CardList(CardOrder.OrderLevel.Comparer, false);
    }

    public int IndexOfCard(DataCard card)
    {
        if (card == null) return -1;
        // Matches by serial within the same ordering GetData uses. Returns -1 for a null card or
        // when there is no match.
        var list = GetCards().ToList();
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].serial == card.serial)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Empty placeholder cell: a default null-card icon with no texts, flag or color, and input
    /// handlers that do nothing.
    /// </summary>
    private class NullDisplayCard : Singleton<NullDisplayCard>, IUIListDataItem, IDisplayIcon
    {
        public string Icon
        {
            get { return Config.cardconst.default_card_null_icon; }
        }

        public DisplayIconStatus Status
        {
            get { return DisplayIconStatus.Normal; }
        }

        public string CenterInfo
        {
            get { return null; }
        }

        public string BottomInfo
        {
            get { return null; }
        }

        public CardFlag CardFlag
        {
            get { return CardFlag.CARD_FLAG_NULL; }
        }

        public CellType CellType
        {
            get { return CellType.CELL_TYPE_NULL; }
        }

        public CardColor CardColor
        {
            get { return CardColor.CARD_COLOR_NULL; }
        }

        public int CardStar
        {
            get { return 0; }
        }


        public void OnClick()
        {
        }

        public bool OnHold()
        {
            return false;
        }

        public bool OnHoldHover(bool isHover)
        {
            return false;
        }
    }
}
