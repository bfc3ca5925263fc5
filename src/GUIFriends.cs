/*
 * FriendOrder gives the friend list a localized label and a comparer for each FriendOrderType, and
 * each comparer sorts descending. GUIFriends builds its widgets once in Awake and redraws through
 * Refresh whenever FriendMan raises OnFriendChange. Its Find, Recommend and Ask coroutines commit
 * requests through FriendMan and draw the answers with ShowFound. GUISendMail checks the mail
 * text, sends it, and goes back only if it is still showing the same mail. Both screens use the
 * identity of their Cmd object to decide whether to clear their earlier state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// These values are the keys of both FriendOrderText and OrderComparer.
/// </summary>
public enum FriendOrderType
{
    Color,
    FightPower,
    Attack,
    Hp,
    Recovery,
    RecentLogin,
}

/// <summary>
/// The friend list's orders by FriendOrderType: the main card's colour (red, green, blue,
/// yellow, purple), then the highest fight power, attack, hp or recovery first, or the latest
/// login first.
/// </summary>
public static class FriendOrder
{
    public static IDictionary<object, string> FriendOrderText
    {
        // The dictionary is built anew on each read. Each key is the boxed enum value, and its
        // text comes from a key such as "mainmenu.social.order.Hp".
        get { return Enum.GetValues(typeof(FriendOrderType)).Cast<object>().ToDictionary(o => o, o => Locale.L("mainmenu.social.order." + o)); }
    }

    /// <summary>
    /// Every item given to these comparers must wrap a DataFriend, or the cast throws
    /// InvalidCastException. Color negates the card type so that, under the descending order, the
    /// lowest type comes first. For example, types 1 and 3 give keys -1 and -3, so type 1 sorts
    /// first.
    /// </summary>
    public static readonly IDictionary<object, IComparer<ITextListItem>> OrderComparer = new Dictionary<object, IComparer<ITextListItem>>
    {
        { FriendOrderType.Color, By(f => -(long)f.main_card.Conf.type) },
        { FriendOrderType.FightPower, By(f => f.main_card.FightPower) },
        { FriendOrderType.Attack, By(f => f.main_card.Atk) },
        { FriendOrderType.Hp, By(f => f.main_card.Hp) },
        { FriendOrderType.Recovery, By(f => f.main_card.Heal) },
        { FriendOrderType.RecentLogin, By(f => f.last_login_time.Ticks) },
    };

    /// <summary>
    /// The highest key first.
    /// </summary>
    private static IComparer<ITextListItem> By(Func<DataFriend, long> key)
    {
        // Comparing b's key to a's puts the highest key first. For example, keys 5 and 9 order as
        // 9 then 5, and equal keys compare as 0.
        return Comparer<ITextListItem>.Create((a, b) => key((DataFriend)b.Item).CompareTo(key((DataFriend)a.Item)));
    }
}

/// <summary>
/// The friend screen: the count of friends and the list (FriendList), more slots for cash
/// (BuySlots), the requests to the role (Request&lt;i&gt; with Accept&lt;i&gt; and Reject&lt;i&gt;), a
/// search by name or id (Keyword, Find) and the recommended roles (Recommend); a found or
/// recommended role (Found&lt;i&gt;) is asked to be a friend with a tap.
/// </summary>
public class GUIFriends : UIElemScreen
{
    public class Cmd
    {
    }

    /// <summary>
    /// Show compares this by reference to tell a new command from the one already shown.
    /// </summary>
    private Cmd cmd;
    private UILabel count;
    private GameObject buySlots;
    private GameObject requests;
    private UIInput keyword;
    private UILabel foundTitle;
    private GameObject found;

    void Awake()
    {
        UiWidgets.Label(gameObject, "Title", Locale.L("mainmenu.social.friendlist"));
        count = UiWidgets.Label(gameObject, "Count", "");
        UiWidgets.Button(gameObject, "FriendList", Locale.L("mainmenu.social.friendlist"), () => Bean<SceneMainMenu>.Instance.NavigatorAdvance(new CmdFriendList()));
        buySlots = UiWidgets.Button(gameObject, "BuySlots", "", () => Bean<FriendMan>.Instance.CommitBuyFriendMaxSize());
        requests = UiWidgets.Add(gameObject, "Requests");
        keyword = UiWidgets.Input(gameObject, "Keyword", "");
        UiWidgets.Button(gameObject, "Find", Locale.L("mainmenu.social.find"), () => Co.Start(Find()));
        UiWidgets.Button(gameObject, "Recommend", Locale.L("mainmenu.social.recommend"), () => Co.Start(Recommend()));
        foundTitle = UiWidgets.Label(gameObject, "FoundTitle", "");
        found = UiWidgets.Add(gameObject, "Found");
        // This subscription is paired with the removal in OnDestroy. Without that removal,
        // FriendMan would go on calling Refresh on a destroyed screen.
        Bean<FriendMan>.Instance.OnFriendChange += Refresh;
    }

    void OnDestroy()
    {
        Bean<FriendMan>.Instance.OnFriendChange -= Refresh;
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // A new command object clears the earlier search results, while showing the same command
        // again keeps them.
        if (command != cmd)
        {
            cmd = (Cmd)command;
            foundTitle.text = "";
            found.ClearAllChild();
        }
        gameObject.SetActive(true);
        // The cached data is drawn first. Changes that arrive after the refresh commit reach the
        // screen through OnFriendChange.
        Refresh();
        Bean<FriendMan>.Instance.CommitRefreshFriendList();
    }

    private void Refresh()
    {
        DataNet net = Bean<GameData>.Instance.net;
        // The count label shows the number of friends and FriendMan's current maximum.
        count.text = Locale.L("mainmenu.social.count", net.friend.Friends.Count(), Bean<FriendMan>.Instance.FriendMax);
        ConfShopConst shop = Config.shopconst;
        buySlots.GetComponent<UILabel>().text = Locale.L("mainmenu.social.buyslots", shop.extend_friend_slot_size_number, Bean<RoleMan>.Instance.NextExtendFriendSizeCash());
        // The request rows are rebuilt from scratch on each refresh and named by position:
        // Request0, Accept0, Reject0, then Request1 and so on.
        requests.ClearAllChild();
        int i = 0;
        foreach (DataFriend request in net.friend.Requests)
        {
            // The copy gives each Accept and Reject lambda its own request to act on.
            DataFriend f = request;
            UiWidgets.Label(requests, "Request" + i, Locale.L("mainmenu.social.request", f.Rolename.SensitiveFilter(), f.level));
            UiWidgets.Button(requests, "Accept" + i, Locale.L("mainmenu.social.accept"), () => Bean<FriendMan>.Instance.CommitAcceptRequest(f));
            UiWidgets.Button(requests, "Reject" + i, Locale.L("mainmenu.social.reject"), () => Bean<FriendMan>.Instance.CommitRejectRequest(f));
            i++;
        }
        Bean<SceneMainMenu>.Instance.GetGui().RefreshBars();
    }

    private IEnumerator Find()
    {
        // A keyword that is empty or only whitespace is refused locally, but a non-empty keyword
        // is sent untrimmed.
        if (keyword.value.Trim().Length == 0)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.social.find.empty"));
            yield break;
        }
        var wait = Bean<FriendMan>.Instance.CommitFindFriend(keyword.value);
        yield return wait.Wait();
        // When the search is rejected, nothing is drawn here and the earlier results stay.
        if (wait.Result.IsAccpeted)
        {
            ShowFound(Locale.L("mainmenu.social.found"), (TaskFriendFind.Result)wait.Result.result);
        }
    }

    private IEnumerator Recommend()
    {
        var wait = Bean<FriendMan>.Instance.CommitGetRecommend();
        yield return wait.Wait();
        if (wait.Result.IsAccpeted)
        {
            ShowFound(Locale.L("mainmenu.social.recommend"), ((TaskFriendRecommendGet.Result)wait.Result.result).recommand);
        }
    }

    private void ShowFound(string title, List<DataFriend> roles)
    {
        // An empty list shows the "none" title and no rows.
        foundTitle.text = roles.Count > 0 ? title : Locale.L("mainmenu.social.found.none");
        found.ClearAllChild();
        for (int i = 0; i < roles.Count; i++)
        {
            DataFriend f = roles[i];
            // Each row shows the filtered name, the level and the id, and a tap on it sends a
            // friend request to that role.
            UiWidgets.Button(found, "Found" + i, Locale.L("mainmenu.social.found.role", f.Rolename.SensitiveFilter(), f.level, f.id), () => Co.Start(Ask(f)));
        }
    }

    private IEnumerator Ask(DataFriend f)
    {
        var wait = Bean<FriendMan>.Instance.CommitRequestFriend(f);
        yield return wait.Wait();
        if (wait.Result.IsAccpeted)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.social.asked", f.Rolename.SensitiveFilter()));
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(Cmd) };
    }

    public override object Command
    {
        get { return cmd; }
    }
}

/// <summary>
/// A mail to a friend: its text (Text) and Send, which sends it and goes back.
/// </summary>
public class GUISendMail : UIElemScreen
{
    /// <summary>
    /// Longer texts do not fit in the mail message.
    /// </summary>
    public const int MaxLength = 200;

    public class Cmd
    {
        /// <summary>
        /// The friend the mail goes to; Show reads the title from it.
        /// </summary>
        public readonly DataFriend to;

        public Cmd(DataFriend to)
        {
            this.to = to;
        }
    }

    private Cmd cmd;
    private UILabel title;
    private UIInput text;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        text = UiWidgets.Input(gameObject, "Text", "");
        UiWidgets.Button(gameObject, "Send", Locale.L("mainmenu.social.mail.send"), () => Co.Start(Send()));
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // A new command clears the text, while showing the same command again keeps the draft.
        if (command != cmd)
        {
            cmd = (Cmd)command;
            text.value = "";
        }
        title.text = Locale.L("mainmenu.social.mail.to", cmd.to.Rolename.SensitiveFilter());
        gameObject.SetActive(true);
    }

    private IEnumerator Send()
    {
        string mail = text.value.Trim();
        // The length is measured after Trim. An empty text shows the empty message, and a text of
        // 201 characters shows the long message with 200 as its limit.
        if (mail.Length == 0 || mail.Length > MaxLength)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L(mail.Length == 0 ? "mainmenu.social.mail.empty" : "mainmenu.social.mail.long", MaxLength));
            yield break;
        }
        // Holds the command that was sent, because cmd may change while the send is awaited.
        Cmd sending = cmd;
        var wait = Bean<FriendMan>.Instance.CommitSendMail(cmd.to, mail);
        yield return wait.Wait();
        if (wait.Result.IsAccpeted)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.social.mail.sent", sending.to.Rolename.SensitiveFilter()));
            // The screen goes back only if it still shows the same mail and is active, so a screen
            // opened during the wait is not popped.
            if (cmd == sending && gameObject.activeSelf)
            {
                Bean<SceneMainMenu>.Instance.NavigatorReturn();
            }
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(Cmd) };
    }

    public override object Command
    {
        get { return cmd; }
    }
}
