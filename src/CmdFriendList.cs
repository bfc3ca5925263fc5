/*
 * Builds the sortable friend list shown in the social menu. Each friend in the game data becomes a
 * card-icon item, ordered by most recent login, showing level, time since last login and a
 * one-time new marker. The stat in each icon's corner follows the current sort order. Selecting a
 * friend opens their main card with send-mail and delete actions, and deletion runs as a coroutine
 * that asks for confirmation first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;

public class CmdFriendList : CmdSortableMenu
{
    public CmdFriendList()
        : base()
    {
    }

    public override CmdTextListSelection.ListUIType ListUI
    {
        get { return CmdTextListSelection.ListUIType.CardIcon; }
    }

    public override IEnumerator GetEnumerator()
    {
        return FriendList().GetEnumerator();
    }

    public override string ToString()
    {
        return Dravonix.Locale.L("mainmenu.social.friendlist");
    }

    public override string NoDataTipText()
    {
        return Dravonix.Locale.L("mainmenu.no.data.tip.friend");
    }

    /// <summary>
    /// The order of these yields is the order of the sort options; each value is looked up in
    /// FriendOrder's text and comparer tables by the two methods below.
    /// </summary>
    public override IEnumerable<object> GetOrders()
    {
        yield return FriendOrderType.Color;
        yield return FriendOrderType.FightPower;
        yield return FriendOrderType.Attack;
        yield return FriendOrderType.Hp;
        yield return FriendOrderType.Recovery;
        yield return FriendOrderType.RecentLogin;
    }

    public override string GetOrderText(object order)
    {
        return FriendOrder.FriendOrderText[order];
    }

    public override IComparer<ITextListItem> GetOrderComparer(object order)
    {
        return FriendOrder.OrderComparer[order];
    }

    public void OnActive()
    {
        NotifyOrderFuncChange();
    }

    private IEnumerable FriendList()
    {
        DataFriendList fd = Bean<GameData>.Instance.net.friend;
        // The sequence is lazy: items are built only while enumerated, newest login first.
        if (fd.Friends.Any())
        {
            foreach (var friend in fd.Friends.OrderByDescending(f => f.last_login_time))
            {
                yield return
                    new TextListMenuItem
                        {
                            Title = friend.Rolename.SensitiveFilter(),
                            Icon = friend.main_card.ToDisplayIconEx(null, CornerInfo(friend.main_card), false, false, 0, CardFlag.CARD_FLAG_NULL, CardColor.CARD_COLOR_NULL),
                            NewInfo = friend.IsNew ? Dravonix.Locale.L("mainmenu.social.friend.new") : null,
                            onClick = OnSelectFriendListener(friend),
                            Item = friend,
                            tips = new string[]{ friend.level.ToString()},
                            AdditionInfo = (Bean<TimeMan>.Instance.CurTimeDate() - friend.last_login_time).FormatTimeSpanBrief(),
                            layout = TextListMenuItem.Layout.LAYOUT_FRIEND,
                        };
                // This runs after the consumer takes the item, so the new marker shows on this
                // enumeration and is cleared for the next one; stopping before an item leaves its
                // flag set.
                friend.IsNew = false;
            }
        }
    }

    private Action OnSelectFriendListener(DataFriend friend)
    {
        // The friend is captured here so the later menu actions act on this entry.
        return () => Bean<SceneMainMenu>.Instance.NavigatorAdvanceCardView(friend.main_card, null, friend.Rolename.SensitiveFilter(),
            new MenuItem(() => Bean<SceneMainMenu>.Instance.NavigatorAdvance(new GUISendMail.Cmd(friend)), Dravonix.Locale.L("mainmenu.social.sendmail")),
            new MenuItem(() => Co.Start(DeleteFriend(friend)), Dravonix.Locale.L("mainmenu.social.friend.delete"))
            );
    }

    private IEnumerator DeleteFriend(DataFriend friend)
    {
        var result = Bean<SceneMainMenu>.Instance.ShowPrompt(Dravonix.Locale.L("mainmenu.social.friend.delete.prompt", friend.Rolename));
        yield return result.Wait();
        // The prompt's answer gates the delete; once the commit finishes, the navigator returns
        // from the card view.
        if (result.Result)
        {
            yield return Bean<FriendMan>.Instance.CommitDeleteFriend(friend).Wait();
            Bean<SceneMainMenu>.Instance.NavigatorReturn();
        }
    }

    /// <summary>
    /// Picks the stat for the icon corner from the current Order: attack, HP or recovery for those
    /// orders, and fight power for every other order, such as Color or RecentLogin.
    /// </summary>
    protected string CornerInfo(DataCard card)
    {
        if ((FriendOrderType)Order == FriendOrderType.Attack)
        {
            return card.Atk.ToString();
        }
        else if ((FriendOrderType)Order == FriendOrderType.Hp)
        {
            return card.Hp.ToString();
        }
        else if ((FriendOrderType)Order == FriendOrderType.Recovery)
        {
            return card.Heal.ToString();
        }
        else
        {
            return card.FightPower.ToString();
        }
    }
}
