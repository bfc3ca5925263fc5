/*
 * Builds two item dialogs for the main menu's navigator. GUIMainDialogEquipInfo shows an item's
 * count, price and forge formula, with buttons chosen by the command's state.
 * GUIMainDialogCardLink shows what a stone links to. Each dialog takes its Cmd in Show, reads item
 * data from Config and counts from the bag in GameData, and rebuilds its buttons from scratch. A
 * button either pushes another dialog through NavigatorAdvance or starts a coroutine that commits
 * a forge, equip or sell through CardMan. The equip dialog also redraws itself when CardMan
 * reports a card change while it is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// An item of the bag as its command's state wants it: the title (its name), the info (count,
/// price, formula) and the buttons of the state. Equip formula: Forge (when the bag has the
/// materials and the role the money) and Equip (into the card's slot, when the bag has one and the
/// slot is empty); equip sale: Sell and Formula; equip stone and soul stone sale: Sell and Link;
/// sale confirm: SellOne and SellAll.
/// </summary>
public class GUIMainDialogEquipInfo : UIElemScreen, IUIDynamicElem
{
    public enum STATUS_STATE
    {
        STATE_EQUIP_FORMULA,
        STATE_SOUL_STONE_SALE,
        STATE_EQUIP_STONE_SALE,
        STATE_SALE_CONFIRM,
        STATE_EQUIP_SALE,
    }

    public class Cmd
    {
        public STATUS_STATE state;
        public int itemId;
        /// <summary>
        /// For the formula: the card and its slot (0..3), and whether the item is in it.
        /// </summary>
        public long relatedCardSerial;
        public bool hasEquiped;
        public int equipIndex;
    }

    /// <summary>
    /// Set by Show and read by every Refresh; it is null until the first Show, which is why
    /// OnCardChange checks it.
    /// </summary>
    private Cmd cmd;
    private UILabel title;
    private UILabel info;
    private GameObject buttons;
    /// <summary>
    /// Listeners added through AddOnContentChange run after each refresh that a card change causes,
    /// but not after the refresh in Show.
    /// </summary>
    private Action onContentChange;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        info = UiWidgets.Label(gameObject, "Info", "");
        buttons = UiWidgets.Add(gameObject, "Buttons");
        // The subscription lasts for the dialog's whole life, not only while it is shown, and
        // OnDestroy removes it so CardMan stops calling a destroyed dialog.
        Bean<CardMan>.Instance.OnCardChange += OnCardChange;
    }

    void OnDestroy()
    {
        Bean<CardMan>.Instance.OnCardChange -= OnCardChange;
    }

    private void OnCardChange()
    {
        // A change that comes while the dialog is hidden, or before any Show, is ignored, because
        // the next Show refreshes anyway.
        if (cmd != null && gameObject.activeSelf)
        {
            Refresh();
            if (onContentChange != null)
            {
                onContentChange();
            }
        }
    }

    /// <summary>
    /// Forging changes the role's money.
    /// </summary>
    public void AddOnContentChange(Action action)
    {
        onContentChange += action;
    }

    public void RemoveOnContentChange(Action action)
    {
        onContentChange -= action;
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // The cast throws InvalidCastException if the navigator passes any other command type, so
        // GetCommandTypes must keep naming Cmd.
        cmd = (Cmd)command;
        gameObject.SetActive(true);
        Refresh();
    }

    private void Refresh()
    {
        ConfItem conf = Config.Get<ConfItem>(cmd.itemId);
        DataNet net = Bean<GameData>.Instance.net;
        // The count is read fresh on each refresh, so the count line, the Sell buttons and the
        // Equip button follow the bag after every commit.
        int have = net.items.Count(cmd.itemId);
        title.text = Locale.L(conf.name);
        List<string> lines = new List<string> { Locale.L("cards.item.count", have), Locale.L("cards.item.price", conf.sell_money) };
        // Clearing first means a refresh never leaves behind buttons from an earlier state or
        // count.
        buttons.ClearAllChild();
        // This is null when the item is not an equip item. The formula and equip sale states pass
        // it to Formula and CanForge, which read its fields, so those states need an equip item
        // id.
        ConfEquipItem equip = conf as ConfEquipItem;
        switch (cmd.state)
        {
            case STATUS_STATE.STATE_EQUIP_FORMULA:
                lines.AddRange(Formula(equip));
                if (CanForge(equip))
                {
                    UiWidgets.Button(buttons, "Forge", Locale.L("cards.item.forge"), OnForge);
                }
                // Equip needs all three conditions: the item is not already in the slot, the card
                // is still owned, and the bag holds at least one.
                if (!cmd.hasEquiped && net.card.HasCard(cmd.relatedCardSerial) && have > 0)
                {
                    // The slot number is shown one-based, so equipIndex 0 reads as slot 1.
                    UiWidgets.Button(buttons, "Equip", Locale.L("cards.item.equip", cmd.equipIndex + 1), OnEquip);
                }
                break;
            case STATUS_STATE.STATE_EQUIP_SALE:
                lines.AddRange(Formula(equip));
                AddSell(have);
                UiWidgets.Button(buttons, "Formula", Locale.L("cards.item.formula"), () => Advance(UIDialogEquipInfoCmd.FormatShowEquipFormula(new GUIDialogEquipInfoShowEquipFormula(cmd.itemId, 0, 0, false))));
                break;
            case STATUS_STATE.STATE_EQUIP_STONE_SALE:
                AddSell(have);
                UiWidgets.Button(buttons, "Link", Locale.L("cards.item.link"), () => Advance(UIDialogCardLinkCmd.FormatShowEquipStoneLink(new GUIDialogCardLinkShowEquipStoneLink(cmd.itemId, have, 0))));
                break;
            case STATUS_STATE.STATE_SOUL_STONE_SALE:
                AddSell(have);
                UiWidgets.Button(buttons, "Link", Locale.L("cards.item.link"), () => Advance(UIDialogCardLinkCmd.FormatShowCardStoneLink(new GUIDialogCardLinkShowCardStoneLink(cmd.itemId))));
                break;
            case STATUS_STATE.STATE_SALE_CONFIRM:
                lines.Add(Locale.L("cards.item.sell.ask"));
                // The sale confirm offers no sell button when the bag is empty.
                if (have > 0)
                {
                    UiWidgets.Button(buttons, "SellOne", Locale.L("cards.item.sell.one", conf.sell_money), () => Sell(1));
                }
                // SellAll appears only for two or more, since for one item it would equal SellOne.
                // Its total is price times count: 3 items at 10 each show 3 and 30. The count is
                // captured when the buttons are built, and a card change rebuilds them.
                if (have > 1)
                {
                    UiWidgets.Button(buttons, "SellAll", Locale.L("cards.item.sell.all", have, conf.sell_money * have), () => Sell(have));
                }
                break;
        }
        // The count and price come first, then the state's own lines, joined by newlines into one
        // label.
        info.text = string.Join("\n", lines.ToArray());
    }

    private void AddSell(int have)
    {
        // An empty bag gets no Sell button, so from these states the sale confirm is only reached
        // with at least one item.
        if (have > 0)
        {
            UiWidgets.Button(buttons, "Sell", Locale.L("cards.item.sell"), () => Advance(UIDialogEquipInfoCmd.FormatShowSaleConfirm(new GUIDialogEquipInfoShowSaleConfirm(cmd.itemId))));
        }
    }

    private static void Advance(object command)
    {
        Bean<SceneMainMenu>.Instance.NavigatorAdvance(command);
    }

    /// <summary>
    /// What forging the item takes, with what the bag has, and what it evolves to.
    /// </summary>
    private static IEnumerable<string> Formula(ConfEquipItem equip)
    {
        // Formula is an iterator, so nothing runs until the caller enumerates it. AddRange does
        // that at once, so the bag counts shown are the ones of that refresh.
        DataItemSystem bag = Bean<GameData>.Instance.net.items;
        // An empty material list means the item has no forge: it gets one "none" line and no money
        // line, and CanForge returns false for it.
        if (equip.forge_materials.Length == 0)
        {
            yield return Locale.L("cards.item.forge.none");
        }
        else
        {
            yield return Locale.L("cards.item.forge.money", equip.forge_money);
            foreach (ConfEquipItem.ForgeMaterial m in equip.forge_materials)
            {
                // Each line shows the needed count beside the bag's current count, for example
                // need 2 and have 1.
                yield return Locale.L("cards.item.forge.material", Locale.L(Config.Get<ConfItem>(m.itemid).name), m.count, bag.Count(m.itemid));
            }
        }
        // An evolve_to of 0 means no evolution. The evolve line is added whether or not forge
        // materials exist.
        if (equip.evolve_to != 0)
        {
            yield return Locale.L("cards.item.evolve", Locale.L(Config.Get<ConfItem>(equip.evolve_to).name), equip.evolve_money);
        }
    }

    private static bool CanForge(ConfEquipItem equip)
    {
        DataNet net = Bean<GameData>.Instance.net;
        // Materials are grouped by id and summed. A formula that lists stone A twice, at 2 and at
        // 3, needs 5 in the bag; with 4 it fails even though each entry alone would pass.
        return equip.forge_materials.Length > 0 && net.role.money >= equip.forge_money
            && equip.forge_materials.GroupBy(m => m.itemid).All(g => net.items.Count(g.Key) >= g.Sum(m => m.count));
    }

    private void OnForge()
    {
        // Forge passes null where OnEquip and Sell pass NavigatorReturn, so forging hands the
        // navigator nothing to return with.
        Co.Start(GUICardViewAndCultivate.CommitAndTell(Bean<CardMan>.Instance.CommitForge(cmd.itemId), null));
    }

    private void OnEquip()
    {
        Co.Start(GUICardViewAndCultivate.CommitAndTell(Bean<CardMan>.Instance.CommitEquip(cmd.relatedCardSerial, cmd.equipIndex, cmd.itemId),
            Bean<SceneMainMenu>.Instance.NavigatorReturn));
    }

    private void Sell(int count)
    {
        Co.Start(GUICardViewAndCultivate.CommitAndTell(Bean<CardMan>.Instance.CommitSell(cmd.itemId, count),
            Bean<SceneMainMenu>.Instance.NavigatorReturn));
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
/// Where a stone leads: a card's soul stones (by the card: how many the bag has of how many make
/// the card; by the stone: the cards of its suite), or an equip stone and the items it forges
/// (a button each, Equip0, Equip1..., to their formula).
/// </summary>
public class GUIMainDialogCardLink : UIElemScreen
{
    public enum SHOW_STATE
    {
        STATE_CARD_STONE_LINK_BY_CARD_ID,
        STATE_CARD_STONE_LINK_BY_STONE_ID,
        STATE_EQUIP_STONE_LINK,
    }

    public class Cmd
    {
        public SHOW_STATE state;
        public int cardId;
        public int stoneId;
        public int stoneNow;
        public int stoneNeed;
        public int itemId;
    }

    private Cmd cmd;
    private UILabel title;
    private UILabel info;
    private GameObject buttons;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        info = UiWidgets.Label(gameObject, "Info", "");
        buttons = UiWidgets.Add(gameObject, "Buttons");
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // Everything is built here in Show. This dialog has no refresh or change listener, so what
        // it shows is fixed by the command.
        cmd = (Cmd)command;
        gameObject.SetActive(true);
        // Buttons are cleared for every state, but only the equip stone state adds new ones.
        buttons.ClearAllChild();
        switch (cmd.state)
        {
            case SHOW_STATE.STATE_CARD_STONE_LINK_BY_CARD_ID:
                ConfCard card = Config.Get<ConfCard>(cmd.cardId);
                ConfCardSuite suite = Config.Get<ConfCardSuite>(card.suite);
                title.text = Locale.L(card.name);
                // stoneNow and stoneNeed come straight from the command; nothing here counts the
                // bag.
                info.text = Locale.L("cards.link.card", Locale.L(Config.Get<ConfItem>(suite.soul_stone_item_id).name), cmd.stoneNow, cmd.stoneNeed);
                break;
            case SHOW_STATE.STATE_CARD_STONE_LINK_BY_STONE_ID:
                title.text = Locale.L(Config.Get<ConfItem>(cmd.stoneId).name);
                // Several suites may share one soul stone, so all of their cards are listed,
                // joined by commas. The list is empty when no suite uses the stone.
                var suites = Config.cardsuites.Values.Where(s => s.soul_stone_item_id == cmd.stoneId).Select(s => s.id).ToList();
                var cards = Config.cards.Values.Where(c => suites.Contains(c.suite)).Select(c => Locale.L(c.name)).ToArray();
                info.text = Locale.L("cards.link.stone", string.Join(", ", cards));
                break;
            case SHOW_STATE.STATE_EQUIP_STONE_LINK:
                title.text = Locale.L(Config.Get<ConfItem>(cmd.itemId).name);
                info.text = Locale.L("cards.link.equip");
                int index = 0;
                // Items are ordered by item id, so for the same config the names Equip0, Equip1
                // and so on always map to the same items.
                foreach (ConfEquipItem equip in Config.equipitems.Values.Where(e => e.forge_materials.Any(m => m.itemid == cmd.itemId)).OrderBy(e => e.itemid))
                {
                    // The id is copied to a local so that each button's lambda holds its own item
                    // id.
                    int itemId = equip.itemid;
                    // Entries are summed: a formula that lists this stone twice, at 2 and at 1,
                    // shows 3.
                    int need = equip.forge_materials.Where(m => m.itemid == cmd.itemId).Sum(m => m.count);
                    UiWidgets.Button(buttons, "Equip" + index++, Locale.L("cards.link.equip.item", Locale.L(equip.name), need),
                        () => Bean<SceneMainMenu>.Instance.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowEquipFormula(new GUIDialogEquipInfoShowEquipFormula(itemId, 0, 0, false))));
                }
                break;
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
