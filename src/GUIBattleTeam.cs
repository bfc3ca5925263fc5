using System;
using System.Collections;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The team screen: the role's team by slot (Member0..Member4; a tap opens the card picker).
/// For a dungeon it also shows the stamina it takes, the friends who may help (Friend&lt;id&gt;,
/// a tap picks or drops one) and Start, which enters the dungeon and begins the fight; a cleared
/// dungeon can be swept with WipeOut instead.
/// </summary>
public class GUIBattleTeam : UIElemScreen
{
    public const int TeamSize = 5;

    /// <summary>
    /// The team, to enter the dungeon; null for the team alone.
    /// </summary>
    public class Cmd
    {
        public readonly MapDungeon dungeon;

        public Cmd(MapDungeon dungeon)
        {
            this.dungeon = dungeon;
        }
    }

    /// <summary>
    /// What the team tutorial shows; active only while it shows.
    /// </summary>
    public GameObject tutorialBounds;
    public readonly UILabel[] members = new UILabel[TeamSize];
    public GameObject helpers;
    private Cmd cmd;
    private UILabel title;
    private UILabel cost;
    private GameObject start;
    private GameObject wipeOut;
    private DataFriend helper;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        cost = UiWidgets.Label(gameObject, "Cost", "");
        for (int i = 0; i < TeamSize; i++)
        {
            members[i] = UiWidgets.Button(gameObject, "Member" + i, "", OpenCardPicker).GetComponent<UILabel>();
        }
        helpers = UiWidgets.Add(gameObject, "Helpers");
        start = UiWidgets.Button(gameObject, "Start", Locale.L("mainmenu.team.start"), () => Co.Start(StartDungeon()));
        wipeOut = UiWidgets.Button(gameObject, "WipeOut", Locale.L("mainmenu.team.wipeout"), () => Co.Start(WipeOutDungeon()));
        tutorialBounds = UiWidgets.Add(gameObject, "TutorialBounds");
        tutorialBounds.AddComponent<UIWidget>();
        tutorialBounds.SetActive(false);
        Bean<CardMan>.Instance.OnCardChange += Refresh;
    }

    void OnDestroy()
    {
        Bean<CardMan>.Instance.OnCardChange -= Refresh;
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        if (command != cmd)
        {
            cmd = (Cmd)command;
            helper = null;
            helpers.ClearAllChild();
            if (cmd.dungeon != null)
            {
                Co.Start(LoadHelpers());
            }
        }
        Refresh();
        gameObject.SetActive(true);
    }

    private DataRoleTeam Team
    {
        get { return Bean<GameData>.Instance.net.team; }
    }

    private void Refresh()
    {
        if (cmd == null)
        {
            return;
        }
        bool forDungeon = cmd.dungeon != null;
        title.text = forDungeon ? Locale.L(cmd.dungeon.Name) : Locale.L("mainmenu.team.title");
        cost.text = forDungeon ? Locale.L("mainmenu.team.cost", cmd.dungeon.Dungeon.sp_cost, Bean<GameData>.Instance.net.role.sp) : "";
        cost.gameObject.SetActive(forDungeon);
        for (int i = 0; i < TeamSize; i++)
        {
            ShowMember(i);
        }
        helpers.SetActive(forDungeon);
        start.SetActive(forDungeon);
        wipeOut.SetActive(forDungeon && Bean<DungeonMan>.Instance.IsCleared(cmd.dungeon.dungeonid));
    }

    private void ShowMember(int slot)
    {
        DataCard card = Team.Member(slot);
        string text = card != null ? Locale.L(card.Conf.name) + " " + Locale.L("mainmenu.team.card.lv", card.lv) : Locale.L("mainmenu.team.slot.empty");
        members[slot].text = Locale.L("mainmenu.team.member", slot + 1, text);
    }

    /// <summary>
    /// The card in the slot came (or went) from where it was tapped: here the slot shows it at
    /// once.
    /// </summary>
    public void SetTeamCard(int slot, bool removed, Vector3 fromPos)
    {
        ShowMember(slot);
    }

    /// <summary>
    /// Which slots take cards: all five, as the config has no levels that open slots.
    /// </summary>
    private static bool[] OpenSlots()
    {
        var open = new bool[TeamSize];
        for (int i = 0; i < TeamSize; i++)
        {
            open[i] = true;
        }
        return open;
    }

    private void OpenCardPicker()
    {
        Bean<SceneMainMenu>.Instance.NavigatorAdvance(new CmdSelectTeamMember(this, Team, OpenSlots()));
    }

    /// <summary>
    /// The friend list comes from the server; each friend with a main card may help.
    /// </summary>
    private IEnumerator LoadHelpers()
    {
        Cmd loading = cmd;
        DataFriendList friends = Bean<GameData>.Instance.net.friend;
        yield return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskFriendList.Result>(new TaskFriendList(), r =>
        {
            friends.friends.Clear();
            r.list.ForEach(f => friends.friends[f.id] = f);
            friends.requests.Clear();
            r.applylist.ForEach(f => friends.requests[f.id] = f);
        }, null).Wait();
        if (loading == cmd)
        {
            ShowHelpers();
            Bean<TutorialMan>.Instance.TriggerSelectPartner(cmd.dungeon.dungeonid);
        }
    }

    private void ShowHelpers()
    {
        helpers.ClearAllChild();
        bool any = false;
        foreach (DataFriend friend in Bean<GameData>.Instance.net.friend.Friends)
        {
            if (friend.main_card == null)
            {
                continue;
            }
            DataFriend f = friend;
            string text = Locale.L("mainmenu.team.helper", f.Rolename.SensitiveFilter(), Locale.L(f.main_card.Conf.name), f.main_card.lv) + (f == helper ? " " + Locale.L("mainmenu.team.helper.picked") : "");
            UiWidgets.Button(helpers, "Friend" + f.id, text, () =>
            {
                helper = helper == f ? null : f;
                ShowHelpers();
            });
            any = true;
        }
        if (!any)
        {
            UiWidgets.Label(helpers, "NoHelper", Locale.L("mainmenu.team.helper.none"));
        }
    }

    /// <summary>
    /// A team of at least one card and the stamina are checked here, the rest by the server.
    /// On its accept the helper friend goes where the fight takes it from, and the fight begins.
    /// </summary>
    private IEnumerator StartDungeon()
    {
        MapDungeon dungeon = cmd.dungeon;
        bool hasMember = false;
        for (int i = 0; i < TeamSize; i++)
        {
            hasMember |= Team.Member(i) != null;
        }
        if (!hasMember)
        {
            yield return Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.team.empty")).Wait();
            yield break;
        }
        if (!Bean<DungeonMan>.Instance.CanStart(dungeon))
        {
            yield return Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.team.nosp")).Wait();
            yield break;
        }
        var param = new DungeonCreateParam { dungeon = dungeon, team = Team, partner = helper };
        TaskDungeonStart.Result started = null;
        WaitResult<CommitResult> wait;
        using (new UICommitingLock())
        {
            wait = Bean<DungeonMan>.Instance.CommitStartDungeon(param, r => started = r);
            yield return wait.Wait();
        }
        if (!wait.Result.IsAccpeted)
        {
            yield break;
        }
        // FightServer takes the helper from the save's local fight of this same fight.
        Bean<GameData>.Instance.localfight = new DataLocalFight { dungeon = started.dungeon, friend = started.friend };
        Bean<GameMan>.Instance.SwitchTo(GameStateType.Fight, started.dungeon);
    }

    /// <summary>
    /// The server sweeps the cleared dungeon for its stamina: the drops are told (a refusal is
    /// told by NetworkMan).
    /// </summary>
    private IEnumerator WipeOutDungeon()
    {
        var drops = new List<string>();
        WaitResult<CommitResult> wait;
        using (new UICommitingLock())
        {
            wait = Bean<DungeonMan>.Instance.CommitWipeOutDungeon(cmd.dungeon, r =>
            {
                for (int i = 0; r.dungeon != null && i < r.dungeon.battles.Count; i++)
                {
                    r.dungeon.battles[i].drops.ForEach(d => drops.Add(Locale.L("mainmenu.team.wipeout.drop", Locale.L(Config.Get<ConfItem>(d.itemid).name), d.count)));
                }
            });
            yield return wait.Wait();
        }
        Refresh();
        Bean<SceneMainMenu>.Instance.GetGui().RefreshBars();
        if (wait.Result.IsAccpeted)
        {
            yield return Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.team.wipeout.done", drops.Count > 0 ? string.Join(", ", drops) : Locale.L("mainmenu.team.wipeout.nodrop"))).Wait();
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
