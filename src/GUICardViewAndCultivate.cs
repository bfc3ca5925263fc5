using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// A command that follows its screen's life on the navigator: pushed, shown on top (active),
    /// covered or taken away (inactive), popped. Before it is popped it may save what it holds.
    /// </summary>
    public interface IUIElemCmd
    {
        void PushToStack();
        void PopFromStack();
        void OnActive();
        void OnInactive();
        bool SaveBeforePopFromStack();
    }
}

/// <summary>
/// An entry of a screen's menu: its text, and what picking it does.
/// </summary>
public class MenuItem
{
    public readonly Action onSelect;
    public readonly string text;

    public MenuItem(Action onSelect, string text)
    {
        this.onSelect = onSelect;
        this.text = text;
    }
}

/// <summary>
/// A card: its name, level, strength and skill, and a button per action of its command (Action0,
/// Action1...). The role's own card is cultivated here too: LevelUp (level ups are counted here
/// and committed after a quiet time, as CommandCardViewAndCultivate says), the four equipment
/// slots (Slot0..Slot3: a filled one shows its item's formula, an empty one picks an equip item
/// for it), Evolve (the items in the slots) and Stones (the card's soul stones).
/// </summary>
public class GUICardViewAndCultivate : UIElemScreen
{
    public const int EquipSlots = 4;

    /// <summary>
    /// The card view with its actions; it cultivates the card if the card is the role's own.
    /// </summary>
    public class Cmd : CommandCardViewAndCultivate
    {
        public readonly MenuItem[] actions;
        public readonly bool isOwn;

        public Cmd(DataCard card, List<long> serials, string title, MenuItem[] actions)
            : base(card, serials, title)
        {
            this.actions = actions ?? new MenuItem[0];
            DataCard own;
            isOwn = Bean<GameData>.Instance.net.card.cards.TryGetValue(card.serial, out own) && own == card;
        }
    }

    public UILabel btnLevelUp;
    public UILabel btnShowLeft;
    private CommandCardViewAndCultivate cmd;
    private UILabel title;
    private UILabel cardName;
    private UILabel level;
    private UILabel stats;
    private UILabel skill;
    private GameObject cultivate;
    private UILabel money;
    private GameObject evolve;
    private GameObject stones;
    private readonly UILabel[] slots = new UILabel[EquipSlots];
    private GameObject actions;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        cardName = UiWidgets.Label(gameObject, "Name", "");
        level = UiWidgets.Label(gameObject, "Level", "");
        stats = UiWidgets.Label(gameObject, "Stats", "");
        skill = UiWidgets.Label(gameObject, "Skill", "");
        cultivate = UiWidgets.Add(gameObject, "Cultivate");
        money = UiWidgets.Label(cultivate, "Money", "");
        btnLevelUp = UiWidgets.Button(cultivate, "LevelUp", "", DoLevelUp).GetComponent<UILabel>();
        for (int i = 0; i < EquipSlots; i++)
        {
            int index = i;
            slots[i] = UiWidgets.Button(cultivate, "Slot" + i, "", () => OnSlot(index)).GetComponent<UILabel>();
        }
        evolve = UiWidgets.Button(cultivate, "Evolve", "", OnEvolve);
        stones = UiWidgets.Button(cultivate, "Stones", "", OnStones);
        actions = UiWidgets.Add(gameObject, "Actions");
        btnShowLeft = UiWidgets.Button(gameObject, "ShowLeft", Locale.L("cards.view.left"), ShowLeft).GetComponent<UILabel>();
        Bean<CardMan>.Instance.OnCardChange += OnCardChange;
    }

    void OnDestroy()
    {
        Bean<CardMan>.Instance.OnCardChange -= OnCardChange;
    }

    void Update()
    {
        if (cmd != null)
        {
            cmd.Update();
        }
    }

    private bool IsOwn
    {
        get
        {
            Cmd c = cmd as Cmd;
            return c != null ? c.isOwn : Bean<GameData>.Instance.net.card.HasCard(cmd.card.serial);
        }
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        Hide();
        cmd = (CommandCardViewAndCultivate)command;
        if (IsOwn && !cmd.ClientSimulateLevelUp)
        {
            cmd.SetLevelUpMode(true);
        }
        TakeServerCard();
        cmd.OnCardViewNeedRefresh += Refresh;
        gameObject.SetActive(true);
        cmd.OnActive();
        actions.ClearAllChild();
        MenuItem[] items = cmd is Cmd ? ((Cmd)cmd).actions : new MenuItem[0];
        for (int i = 0; i < items.Length; i++)
        {
            MenuItem item = items[i];
            UiWidgets.Button(actions, "Action" + i, item.text, () => item.onSelect());
        }
        Refresh();
    }

    /// <summary>
    /// With no level ups waiting, the view shows the role's card as it is now, changed perhaps
    /// by the equipment dialogs.
    /// </summary>
    private void TakeServerCard()
    {
        DataCard now;
        if (IsOwn && cmd.LevelUpHasCost == 0 && !cmd.CommittingLevelUp && Bean<GameData>.Instance.net.card.cards.TryGetValue(cmd.card.serial, out now))
        {
            cmd.card = now;
            cmd.upgradedLastServerSrcCard = now;
        }
    }

    private void OnCardChange()
    {
        if (cmd != null && gameObject.activeSelf)
        {
            TakeServerCard();
            Refresh();
        }
    }

    private void Refresh()
    {
        DataCard card = cmd.card;
        ConfCard conf = card.Conf;
        title.text = cmd.title ?? Locale.L("cards.view.title");
        btnShowLeft.SetActiveEx(cmd.cardSerialList != null && cmd.cardSerialList.Count > 1);
        cardName.text = Locale.L("cards.view.name", Locale.L(conf.name), conf.star);
        level.text = cmd.LevelUpCount > 0 ? Locale.L("cards.view.level.pending", card.lv, cmd.LevelUpCount) : Locale.L("cards.view.level", card.lv);
        stats.text = Locale.L("cards.view.stats", card.Atk, card.Hp, card.Heal, card.FightPower);
        ConfCardSkill confSkill = conf.skill != 0 ? Config.Get<ConfCardSkill>(conf.skill, false) : null;
        skill.text = confSkill != null ? Locale.L("cards.view.skill", Locale.L(confSkill.name)) : Locale.L("cards.view.skill.none");
        cultivate.SetActive(IsOwn);
        if (!IsOwn)
        {
            return;
        }
        money.text = Locale.L("cards.view.money", cmd.GetRoleMoney());
        btnLevelUp.text = card.IsMaxLevel ? Locale.L("cards.view.levelup.max") : Locale.L("cards.view.levelup", cmd.GetUpgradeCost());
        for (int i = 0; i < EquipSlots; i++)
        {
            int itemId = card.GetEquipSlot(i);
            slots[i].text = Locale.L("cards.view.slot", i + 1, itemId != 0 ? Locale.L(Config.Get<ConfItem>(itemId).name) : Locale.L("cards.view.slot.empty"));
        }
        int evolveMoney = EvolveMoney(card);
        evolve.SetActive(evolveMoney >= 0);
        evolve.GetComponent<UILabel>().text = Locale.L("cards.view.evolve", evolveMoney);
        ConfCardSuite suite = Config.Get<ConfCardSuite>(conf.suite, false);
        stones.SetActive(suite != null);
        stones.GetComponent<UILabel>().text = Locale.L("cards.view.stones", suite != null ? Bean<GameData>.Instance.net.items.Count(suite.soul_stone_item_id) : 0);
    }

    /// <summary>
    /// The money that evolving the card's items takes, -1 if none of them evolves.
    /// </summary>
    private static int EvolveMoney(DataCard card)
    {
        int sum = -1;
        for (int i = 0; i < EquipSlots; i++)
        {
            ConfEquipItem conf;
            if (Config.equipitems.TryGetValue(card.GetEquipSlot(i), out conf) && conf.evolve_to != 0)
            {
                sum = Math.Max(sum, 0) + conf.evolve_money;
            }
        }
        return sum;
    }

    public IEnumerable<Transform> TransOfCardAndInfo()
    {
        return new[] { cardName.transform, level.transform, stats.transform, skill.transform };
    }

    // The card before this one in the list (the last before the first), in this view.
    private void ShowLeft()
    {
        List<long> serials = cmd.cardSerialList;
        int index = serials.IndexOf(cmd.card.serial);
        DataCard card;
        if (!Bean<GameData>.Instance.net.card.cards.TryGetValue(serials[(index - 1 + serials.Count) % serials.Count], out card))
        {
            return;
        }
        Cmd c = cmd as Cmd;
        Show(new Cmd(card, serials, cmd.title, c != null ? c.actions : null), null, null);
    }

    /// <summary>
    /// One more level up, counted here and shown at once; its cost is paid when the level ups
    /// are committed.
    /// </summary>
    public void DoLevelUp()
    {
        cmd.LevelUpCost = cmd.GetUpgradeCost();
        Result result = cmd.CanUpgradeCard(cmd.card.serial);
        if (result != Result.Success)
        {
            Bean<GameMan>.Instance.ShowMessageFail(result);
            return;
        }
        DataCard upgraded = cmd.TryCommitLevelUp(cmd.LevelUpCost);
        if (upgraded != null)
        {
            cmd.card = upgraded;
        }
        Refresh();
    }

    /// <summary>
    /// The level ups counted and not committed yet go to the server now, ahead of what follows.
    /// </summary>
    private void CommitLevelUps()
    {
        if (cmd != null && !cmd.CommittingLevelUp && cmd.LevelUpHasCost > 0)
        {
            Co.Start(cmd.DoCommitLevelUpIfNeed());
        }
    }

    private void OnSlot(int index)
    {
        CommitLevelUps();
        int itemId = cmd.card.GetEquipSlot(index);
        if (itemId != 0)
        {
            ShowFormula(itemId, index, true);
        }
        else
        {
            Co.Start(PickEquip(index));
        }
    }

    private void ShowFormula(int itemId, int index, bool hasEquiped)
    {
        Bean<SceneMainMenu>.Instance.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowEquipFormula(new GUIDialogEquipInfoShowEquipFormula(itemId, cmd.card.serial, index, hasEquiped)));
    }

    /// <summary>
    /// The equip items, with how many the bag holds; the one picked shows its formula, to forge
    /// or equip it.
    /// </summary>
    private IEnumerator PickEquip(int index)
    {
        List<ConfEquipItem> equips = Config.equipitems.Values.OrderBy(e => e.itemid).ToList();
        DataItemSystem bag = Bean<GameData>.Instance.net.items;
        List<string> names = equips.Select(e => Locale.L("cards.equip.choice", Locale.L(e.name), bag.Count(e.itemid))).ToList();
        names.Add(Locale.L("ui.cancel"));
        WaitResult<int> picked = Bean<UiDialogMan>.Instance.ShowDialogCombo(Locale.L("cards.equip.pick"), names.ToArray());
        yield return picked.Wait();
        if (picked.Result < equips.Count)
        {
            ShowFormula(equips[picked.Result].itemid, index, false);
        }
    }

    private void OnEvolve()
    {
        CommitLevelUps();
        Co.Start(CommitAndTell(Bean<CardMan>.Instance.CommitEvolveEquip(cmd.card.serial), null));
    }

    private void OnStones()
    {
        DataCard card = cmd.card;
        ConfCardSuite suite = card.ConfSuite;
        int now = Bean<GameData>.Instance.net.items.Count(suite.soul_stone_item_id);
        Bean<SceneMainMenu>.Instance.NavigatorAdvance(UIDialogCardLinkCmd.FormatShowCardStoneLink(new GUIDialogCardLinkShowCardStoneLink(card.id, now, suite.soul_stone_count)));
    }

    /// <summary>
    /// Waits for the commit; on accept runs the action. A refusal the commit tells itself.
    /// </summary>
    public static IEnumerator CommitAndTell(WaitResult<CommitResult> commit, Action onAccept)
    {
        yield return commit.Wait();
        if (commit.Result.IsAccpeted && onAccept != null)
        {
            onAccept();
        }
    }

    // A tutorial hears when the view closes, and when it is up, a frame after it shows.
    public override IEnumerator PlayAnimation(UIElemAnimation anim)
    {
        if (cmd != null && anim == UIElemAnimation.ShowPushStack)
        {
            cmd.PushToStack();
        }
        if (cmd != null && anim == UIElemAnimation.HidePopStack)
        {
            cmd.PopFromStack();
            Bean<SceneTutorial>.Instance.OnAnimationCheckpoint(TutorialPoint.CloseCardView);
        }
        if (anim == UIElemAnimation.ShowPushStack || anim == UIElemAnimation.ShowPopStack)
        {
            yield return null;
            Bean<SceneTutorial>.Instance.OnAnimationCheckpoint(TutorialPoint.UpgradeUIReady);
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(CommandCardViewAndCultivate) };
    }

    /// <summary>
    /// Leaving the card, by going back or to another screen, commits its waiting level ups.
    /// </summary>
    public override void Hide()
    {
        if (cmd != null && gameObject.activeSelf)
        {
            if (cmd.SaveBeforePopFromStack())
            {
                CommitLevelUps();
            }
            cmd.OnCardViewNeedRefresh -= Refresh;
            cmd.OnInactive();
        }
        gameObject.SetActive(false);
    }

    public override object Command
    {
        get { return cmd; }
    }
}
