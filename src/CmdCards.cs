/*
 * Two menus built from the role's data in Bean<GameData>.Instance.net, read at the moment each
 * list is enumerated. CmdCardList yields one display icon per card, in the order CardList returns
 * with the level comparer, and a click pushes that card's view. CmdBag lists bag items by id and
 * routes a selection to a sale dialog chosen by the item's config type. For gift and special items
 * it hands UseOrSell to Co.Start; that step commits one use, reports what came back and then
 * advances to the bag menu again, so its list is rebuilt from the new item counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;

/// <summary>
/// The role's cards, highest level first; a card opens its view, to cultivate it.
/// </summary>
public class CmdCardList : CmdIconListSelection
{
    public override string Title
    {
        get { return Locale.L("cards.title"); }
    }

    /// <summary>
    /// Because this is an iterator, the card list is fetched only when the sequence is enumerated,
    /// so every enumeration shows the cards held at that time rather than when the menu was built.
    /// </summary>
    protected override IEnumerable<IDisplayIcon> GetDataUnordered()
    {
        foreach (DataCard card in Bean<GameData>.Instance.net.card.CardList(CardOrder.OrderLevel.Comparer, false))
        {
            // A fresh variable per pass for the click lambda to capture, so each icon keeps its
            // own card whatever rules apply to capturing the foreach variable.
            DataCard shown = card;
            // The label is the card's level through the cards lv locale key; star and colour come
            // from the card's config, the flag from the card itself. The final lambda runs on
            // click and pushes the card view for the captured card.
            yield return card.ToDisplayIconEx(null, Locale.L("mainmenu.team.card.lv", card.lv), false, false, card.Conf.star, card.GetCardFlag(), card.Conf.GetCardColor(),
                DisplayIconStatus.Normal, () => Bean<SceneMainMenu>.Instance.NavigatorAdvanceCardView(shown));
        }
    }
}

/// <summary>
/// The items in the role's bag, each with its count. An equip item, an equip stone or a soul
/// stone opens its sale dialog; an item that can be used asks whether to use it or sell it.
/// </summary>
public class CmdBag : CmdTextMenu
{
    public CmdBag()
        : base(new Submenu(Items(), Locale.L("cards.bag.title")))
    {
    }

    /// <summary>
    /// Sorted by item id because dictionary Values give no order to rely on. Being an iterator, it
    /// reads the bag when the Submenu enumerates it, not when the constructor runs.
    /// </summary>
    private static IEnumerable Items()
    {
        foreach (DataItem item in Bean<GameData>.Instance.net.items.items.Values.OrderBy(i => i.id))
        {
            yield return item;
        }
    }

    /// <summary>
    /// Every entry comes from Items, so the cast holds; anything else passed in would throw.
    /// </summary>
    protected override string GetTitle(object obj)
    {
        DataItem item = (DataItem)obj;
        return Locale.L("cards.bag.item", Locale.L(item.Conf.name), item.count);
    }

    /// <summary>
    /// Branch order decides the dialog: equip items first, then a soul-stone check by id against
    /// every card suite, then equip materials. An item that matches several tests takes the first,
    /// so an equip material whose id is some suite's soul_stone_item_id opens the soul stone sale.
    /// </summary>
    protected override void OnSelectItem(object obj)
    {
        DataItem item = (DataItem)obj;
        ConfItem conf = item.Conf;
        SceneMainMenu menu = Bean<SceneMainMenu>.Instance;
        // Type tests on the item's config object; the same config classes are registered by
        // ConfigMapInit as separate tables.
        if (conf is ConfEquipItem)
        {
            menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowEquipSale(new GUIDialogEquipInfoShowEquipSale(item.id)));
        }
        else if (Config.cardsuites.Values.Any(s => s.soul_stone_item_id == item.id))
        {
            // Reached only for non-equip items whose id equals some card suite's
            // soul_stone_item_id; the check scans all suites on each such selection.
            menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowSoulStoneSale(new GUIDialogEquipInfoShowSoulStoneSale(item.id)));
        }
        else if (conf is ConfEquipMaterialItem)
        {
            menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowEquipStoneSale(new GUIDialogEquipInfoShowEquipStoneSale(item.id)));
        }
        else if (conf is ConfGiftItem || conf is ConfSpecialItem)
        {
            Co.Start(UseOrSell(item));
        }
        else
        {
            // Any config type not tested above gets the plain sale confirmation.
            menu.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowSaleConfirm(new GUIDialogEquipInfoShowSaleConfirm(item.id)));
        }
    }

    /// <summary>
    /// Use one (a choose gift asks for its bonus first) and tell what it gave, or sell.
    /// </summary>
    private IEnumerator UseOrSell(DataItem item)
    {
        UiDialogMan dialogs = Bean<UiDialogMan>.Instance;
        // Choices by index: 0 use, 1 sell, 2 cancel. The two checks below depend on this order.
        WaitResult<int> action = dialogs.ShowDialogCombo(Locale.L(item.Conf.name), new[] { Locale.L("cards.bag.use"), Locale.L("cards.item.sell"), Locale.L("ui.cancel") });
        yield return action.Wait();
        // Sell opens the sale confirmation and then falls to the next check, which ends the
        // coroutine because the result is not 0.
        if (action.Result == 1)
        {
            Bean<SceneMainMenu>.Instance.NavigatorAdvance(UIDialogEquipInfoCmd.FormatShowSaleConfirm(new GUIDialogEquipInfoShowSaleConfirm(item.id)));
        }
        if (action.Result != 0)
        {
            yield break;
        }
        // choose stays 0 unless the item is a choose gift; then it becomes the picked bonus's own
        // id, not its position.
        int choose = 0;
        ConfGiftItem gift = item.Conf as ConfGiftItem;
        if (gift != null && gift.gift_item_type == ConfGiftItem.GiftType.GIFT_ITEM_CHOOSE)
        {
            // One combo entry per bonus, in array order, so the combo index lines up with
            // gift_item_bonuses. Card bonuses are named from the card table, all others from the
            // item table.
            WaitResult<int> chosen = dialogs.ShowDialogCombo(Locale.L("cards.bag.choose"), gift.gift_item_bonuses.Select(b => BonusText(b.gift_item_bonus_type == BonusType.GIFT_ITEM_BONUS_CARD, b.bonusid, b.count)).ToArray());
            yield return chosen.Wait();
            // Example: picking the second entry gives Result 1, so gift_item_bonuses[1].id is sent
            // as the choice.
            choose = gift.gift_item_bonuses[chosen.Result].id;
        }
        // Set only by the callback given to CommitUseItem; the message lambda reads it, so it
        // relies on that callback having run first.
        TaskItemUse.Result got = null;
        // Commits a single use (count 1) of this item with the chosen bonus id, or 0 when there
        // was no choice.
        yield return GUICardViewAndCultivate.CommitAndTell(Bean<CardMan>.Instance.CommitUseItem(item, choose, 1, r => got = r), () =>
        {
            var gains = got.cards.Select(c => BonusText(true, c.id, 1)).Concat(got.items.Select(i => BonusText(false, i.id, i.count))).ToList();
            // values and amounts are parallel arrays: values[i] is the locale key suffix for
            // amounts[i], so both must keep the same order and length.
            string[] values = { "cash", "money", "friendpoint", "exp", "sp", "vip" };
            int[] amounts = { got.cash, got.money, got.friendpoint, got.exp, got.sp, got.vip };
            for (int i = 0; i < values.Length; i++)
            {
                // Zero amounts are skipped. Example: cash 0, money 50, all else 0 adds just the
                // cards.bag.gain.money line, after the cards and items.
                if (amounts[i] != 0)
                {
                    gains.Add(Locale.L("cards.bag.gain." + values[i], amounts[i]));
                }
            }
            // Cards first, then items, then currencies, joined with a comma and space into one
            // message.
            dialogs.ShowMessage(Locale.L("cards.bag.used", Locale.L(item.Conf.name), string.Join(", ", gains.ToArray())));
            // The menu shows itself again, with the bag as it is now.
            Bean<SceneMainMenu>.Instance.NavigatorAdvance(this);
        });
    }

    /// <summary>
    /// isCard picks the card table or the item table through Config.Get, which finds the table
    /// registered for that row type. The text reuses the bag's name-and-count format.
    /// </summary>
    private static string BonusText(bool isCard, int id, int count)
    {
        string name = isCard ? Config.Get<ConfCard>(id).name : Config.Get<ConfItem>(id).name;
        return Locale.L("cards.bag.item", Locale.L(name), count);
    }
}
