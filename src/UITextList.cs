using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

public static class CmdTextListSelection
{
    /// <summary>
    /// How a text list shows its rows: text alone, or text with each row's card icon.
    /// </summary>
    public enum ListUIType
    {
        Text,
        CardIcon,
    }
}

/// <summary>
/// A row of a text list: what it stands for, its text and icon, and what a tap on it does.
/// </summary>
public interface ITextListItem
{
    object Item { get; }
    string Text { get; }
    IDisplayIcon Icon { get; }
    void OnClick();
}

public class TextListMenuItem : ITextListItem
{
    public enum Layout
    {
        LAYOUT_NORMAL,
        /// <summary>
        /// The title, the level in tips[0] and the time since the last login in AdditionInfo.
        /// </summary>
        LAYOUT_FRIEND,
    }

    public string Title { get; set; }
    public IDisplayIcon Icon { get; set; }
    /// <summary>
    /// The "new" mark, null for none.
    /// </summary>
    public string NewInfo { get; set; }
    public object Item { get; set; }
    public string AdditionInfo { get; set; }
    public Action onClick;
    public string[] tips;
    public Layout layout;

    public string Text
    {
        get
        {
            string text = Title;
            if (layout == Layout.LAYOUT_FRIEND)
            {
                text = Locale.L("mainmenu.textlist.friend", Title, tips != null && tips.Length > 0 ? tips[0] : "", AdditionInfo);
            }
            return NewInfo != null ? text + " " + NewInfo : text;
        }
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}

/// <summary>
/// A list of rows (ITextListItem, enumerated from the menu itself) with orders to sort them by;
/// the first order is the current one until another is picked. ToString is the title.
/// </summary>
public abstract class CmdSortableMenu : IEnumerable
{
    private object order;

    /// <summary>
    /// After the rows or their order changed, so the list is built again.
    /// </summary>
    public event Action OnOrderChange;

    public virtual CmdTextListSelection.ListUIType ListUI
    {
        get { return CmdTextListSelection.ListUIType.Text; }
    }

    public abstract IEnumerator GetEnumerator();

    public virtual string NoDataTipText()
    {
        return string.Empty;
    }

    public virtual IEnumerable<object> GetOrders()
    {
        return Enumerable.Empty<object>();
    }

    public virtual string GetOrderText(object order)
    {
        return order.ToString();
    }

    /// <summary>
    /// Null keeps the rows as they are enumerated.
    /// </summary>
    public virtual IComparer<ITextListItem> GetOrderComparer(object order)
    {
        return null;
    }

    public object Order
    {
        get
        {
            if (order == null)
            {
                order = GetOrders().FirstOrDefault();
            }
            return order;
        }
    }

    public void SetOrder(object newOrder)
    {
        order = newOrder;
        NotifyOrderFuncChange();
    }

    public void NotifyOrderFuncChange()
    {
        if (OnOrderChange != null)
        {
            OnOrderChange();
        }
    }

    /// <summary>
    /// When its screen shows it again.
    /// </summary>
    public void OnActive()
    {
        NotifyOrderFuncChange();
    }

    /// <summary>
    /// The rows in the current order; rows that compare equal keep their enumerated order.
    /// </summary>
    public List<ITextListItem> GetItems()
    {
        List<ITextListItem> items = this.Cast<ITextListItem>().ToList();
        IComparer<ITextListItem> comparer = Order != null ? GetOrderComparer(Order) : null;
        return comparer != null ? items.OrderBy(i => i, comparer).ToList() : items;
    }
}

/// <summary>
/// Shows a sortable menu: its title, a button per order (Order0, Order1..., the current one
/// marked), a row per item (Row0, Row1...), or the no-data tip when there is none.
/// </summary>
public class GUITextList : UIElemScreen
{
    private CmdSortableMenu cmd;
    private UILabel title;
    private UILabel noData;
    private GameObject orders;
    private GameObject rows;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        orders = UiWidgets.Add(gameObject, "Orders");
        rows = UiWidgets.Add(gameObject, "Rows");
        noData = UiWidgets.Label(gameObject, "NoData", "");
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        Hide();
        cmd = (CmdSortableMenu)command;
        cmd.OnOrderChange += Refresh;
        gameObject.SetActive(true);
        cmd.OnActive();
    }

    private void Refresh()
    {
        title.text = cmd.ToString();
        orders.ClearAllChild();
        int index = 0;
        foreach (object order in cmd.GetOrders())
        {
            object picked = order;
            string text = cmd.GetOrderText(order) + (Equals(order, cmd.Order) ? " *" : "");
            UiWidgets.Button(orders, "Order" + index++, text, () => cmd.SetOrder(picked));
        }
        rows.ClearAllChild();
        List<ITextListItem> items = cmd.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            ITextListItem item = items[i];
            UiWidgets.Button(rows, "Row" + i, RowText(item), item.OnClick);
        }
        noData.text = items.Count == 0 ? cmd.NoDataTipText() : "";
        noData.gameObject.SetActive(items.Count == 0);
    }

    private string RowText(ITextListItem item)
    {
        IDisplayIcon icon = item.Icon;
        if (cmd.ListUI != CmdTextListSelection.ListUIType.CardIcon || icon == null)
        {
            return item.Text;
        }
        DisplayIcon shown = icon as DisplayIcon;
        return string.Format("{0} [{1} {2}]", item.Text, shown != null ? shown.title : icon.Icon, icon.BottomInfo ?? icon.CenterInfo);
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(CmdSortableMenu) };
    }

    public override void Hide()
    {
        if (cmd != null)
        {
            cmd.OnOrderChange -= Refresh;
        }
        gameObject.SetActive(false);
    }

    public override object Command
    {
        get { return cmd; }
    }
}

public static class TextUtils
{
    /// <summary>
    /// The text with each of the config's sensitive words starred out, whatever its case.
    /// </summary>
    public static string SensitiveFilter(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        foreach (string word in Config.sensitivewords)
        {
            if (string.IsNullOrEmpty(word))
            {
                continue;
            }
            for (int at = text.IndexOf(word, StringComparison.OrdinalIgnoreCase); at >= 0; at = text.IndexOf(word, at + word.Length, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(0, at) + new string('*', word.Length) + text.Substring(at + word.Length);
            }
        }
        return text;
    }

    /// <summary>
    /// How long ago, in its largest whole unit: days, hours or minutes; under a minute (or a time
    /// still to come) is "just now".
    /// </summary>
    public static string FormatTimeSpanBrief(this TimeSpan span)
    {
        if (span.TotalDays >= 1)
        {
            return Locale.L("time.brief.days", (int)span.TotalDays);
        }
        if (span.TotalHours >= 1)
        {
            return Locale.L("time.brief.hours", (int)span.TotalHours);
        }
        if (span.TotalMinutes >= 1)
        {
            return Locale.L("time.brief.minutes", (int)span.TotalMinutes);
        }
        return Locale.L("time.brief.now");
    }
}
