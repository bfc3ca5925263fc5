/*
 * Holds one row list per top-list config, filled through Add, and shows the rows of whichever
 * config is the current Order. GetOrders offers every added config as a choice, and GetOrderText
 * shows each by its localized name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using LANRAREL.Common;
using LANRAREL.Realm.Data;

/// <summary>
/// The top lists that the server sent, one shown at a time: an order per list, a row per
/// ranked role.
/// </summary>
public class CmdTopList : CmdSortableMenu
{
    /// <summary>
    /// Keyed by config object; Add with an equal key replaces that list's rows instead of adding a
    /// second order.
    /// </summary>
    private readonly Dictionary<ConfTopList, RpcDataVector<GTopListItem>> lists = new Dictionary<ConfTopList, RpcDataVector<GTopListItem>>();

    public void Add(ConfTopList conf, RpcDataVector<GTopListItem> items)
    {
        lists[conf] = items;
    }

    public override IEnumerator GetEnumerator()
    {
        ConfTopList shown = Order as ConfTopList;
        // With no current order, or one that is not a ConfTopList, the menu shows an empty list.
        IEnumerable<GTopListItem> items = shown != null ? lists[shown] : Enumerable.Empty<GTopListItem>();
        return items.Select(i => new TextListMenuItem
        {
            Item = i,
            Title = Locale.L("mainmenu.toplist.row", i.rank, i.rolename.SensitiveFilter(), i.level, i.value),
        }).GetEnumerator();
    }

    public override IEnumerable<object> GetOrders()
    {
        return lists.Keys.Cast<object>();
    }

    public override string GetOrderText(object order)
    {
        return Locale.L(((ConfTopList)order).name);
    }

    public override string ToString()
    {
        return Locale.L("mainmenu.toplist.title");
    }

    public override string NoDataTipText()
    {
        return Locale.L("mainmenu.toplist.none");
    }
}
