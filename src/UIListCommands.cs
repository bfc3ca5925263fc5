using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

namespace Dravonix.UI
{
    /// <summary>
    /// The rows of a list view, by index.
    /// </summary>
    public interface IDataProvoider
    {
        int Count { get; }
        object this[int index] { get; }
    }
}

public enum DisplayIconStatus
{
    Normal,
    Darken,
    Transparent,
}

/// <summary>
/// What an icon cell shows: the icon ("atlas/sprite"), texts at its centre and bottom, and the
/// card marks.
/// </summary>
public interface IDisplayIcon
{
    string Icon { get; }
    DisplayIconStatus Status { get; }
    string CenterInfo { get; }
    string BottomInfo { get; }
    CardFlag CardFlag { get; }
    CellType CellType { get; }
    CardColor CardColor { get; }
    int CardStar { get; }
}

/// <summary>
/// What a list cell does when it is tapped or held; OnHold and OnHoldHover say whether they
/// took the hold.
/// </summary>
public interface IUIListDataItem
{
    void OnClick();
    bool OnHold();
    bool OnHoldHover(bool isHover);
}

/// <summary>
/// A menu of texts: a Submenu is shown, picking an entry opens its submenu if it has one, else
/// the entry is selected. Back goes up a submenu.
/// </summary>
public class CmdTextMenu
{
    private readonly List<IEnumerable> path = new List<IEnumerable>();

    public CmdTextMenu(IEnumerable root)
    {
        path.Add(root);
    }

    /// <summary>
    /// After each change of the submenu shown.
    /// </summary>
    public event Action OnChange;

    public IEnumerable Current
    {
        get { return path[path.Count - 1]; }
    }

    public string Title
    {
        get { return Current.ToString(); }
    }

    public string TitleOf(object item)
    {
        return GetTitle(item) ?? item.ToString();
    }

    public void Select(object item)
    {
        IEnumerable sub = GetSubMenu(item);
        if (sub == null)
        {
            OnSelectItem(item);
            return;
        }
        path.Add(sub);
        Changed();
    }

    /// <summary>
    /// Goes up a submenu; false at the top.
    /// </summary>
    public bool Back()
    {
        if (path.Count < 2)
        {
            return false;
        }
        path.RemoveAt(path.Count - 1);
        Changed();
        return true;
    }

    private void Changed()
    {
        if (OnChange != null)
        {
            OnChange();
        }
    }

    protected virtual IEnumerable GetSubMenu(object obj)
    {
        return null;
    }

    protected virtual string GetTitle(object obj)
    {
        return null;
    }

    protected virtual void OnSelectItem(object item)
    {
    }

    /// <summary>
    /// Entries under a title.
    /// </summary>
    public class Submenu : IEnumerable
    {
        private readonly IEnumerable items;
        private readonly string title;

        public Submenu(IEnumerable items, string title)
        {
            this.items = items;
            this.title = title;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override string ToString()
        {
            return title;
        }
    }
}

/// <summary>
/// A grid of icons to pick from, in the order of the first of its orders.
/// </summary>
public abstract class CmdIconListSelection
{
    /// <summary>
    /// The index before which the grid draws a separator, -1 for none.
    /// </summary>
    public int SeparatorLocation { get; set; }

    /// <summary>
    /// After each change of the icons.
    /// </summary>
    public event Action OnDataItemChange;

    protected CmdIconListSelection()
    {
        SeparatorLocation = -1;
    }

    public abstract string Title { get; }

    public virtual IEnumerable<object> GetOrders()
    {
        return null;
    }

    public virtual string GetOrderText(object order)
    {
        return order.ToString();
    }

    public virtual IEnumerable<IDisplayIcon> GetData()
    {
        IEnumerable<object> orders = GetOrders();
        IComparer<IDisplayIcon> comparer = GetOrderComparer(orders != null ? orders.FirstOrDefault() : null);
        IEnumerable<IDisplayIcon> data = GetDataUnordered() ?? Enumerable.Empty<IDisplayIcon>();
        return comparer != null ? data.OrderBy(icon => icon, comparer) : data;
    }

    protected abstract IEnumerable<IDisplayIcon> GetDataUnordered();

    public virtual IComparer<IDisplayIcon> GetOrderComparer(object order)
    {
        return null;
    }

    public void NotifyDataItemChange()
    {
        if (OnDataItemChange != null)
        {
            OnDataItemChange();
        }
    }
}

/// <summary>
/// A grid of icon cells, named Icon0, Icon1...; a tap on a cell notes where it was and runs the
/// cell's action.
/// </summary>
public class UIList : MonoBehaviour
{
    /// <summary>
    /// Where the last tapped cell is.
    /// </summary>
    public static Vector3 lastHitObjectPosition;

    private readonly List<IDisplayIcon> shown = new List<IDisplayIcon>();

    /// <summary>
    /// The cell of the first icon shown that matches, or null.
    /// </summary>
    public Transform CellOf(Func<DisplayIcon, bool> match)
    {
        int index = shown.FindIndex(icon => icon is DisplayIcon && match((DisplayIcon)icon));
        return index < 0 ? null : transform.Find("Icon" + index);
    }

    public void Show(IEnumerable<IDisplayIcon> icons, int separatorLocation)
    {
        gameObject.ClearAllChild();
        shown.Clear();
        shown.AddRange(icons);
        int index = 0;
        foreach (IDisplayIcon icon in shown)
        {
            if (index == separatorLocation)
            {
                UiWidgets.Add(gameObject, "Separator");
            }
            IUIListDataItem item = icon as IUIListDataItem;
            GameObject cell = null;
            cell = UiWidgets.Button(gameObject, "Icon" + index, Text(icon), () =>
            {
                lastHitObjectPosition = cell.transform.position;
                if (item != null)
                {
                    item.OnClick();
                }
            });
            cell.transform.localPosition = new Vector3(index % 5, -(index / 5), 0);
            index++;
        }
    }

    private static string Text(IDisplayIcon icon)
    {
        string text = icon.Icon + (icon.CenterInfo != null ? " #" + icon.CenterInfo : "") + (icon.BottomInfo != null ? " " + icon.BottomInfo : "");
        DisplayIcon shown = icon as DisplayIcon;
        if (shown != null)
        {
            text = shown.title + " " + text + (shown.isNew ? " new" : "") + (shown.isLocked ? " locked" : "");
        }
        return icon.Status == DisplayIconStatus.Normal ? text : text + " (" + icon.Status + ")";
    }
}

/// <summary>
/// An icon cell's data with its actions.
/// </summary>
public class DisplayIcon : IDisplayIcon, IUIListDataItem
{
    public DataCard card;
    public string title;
    public bool isNew;
    public bool isLocked;
    public Action onClick;
    public Func<bool> onHold;
    public Func<bool, bool> onHoldHover;

    public string Icon { get; set; }
    public DisplayIconStatus Status { get; set; }
    public string CenterInfo { get; set; }
    public string BottomInfo { get; set; }
    public CardFlag CardFlag { get; set; }
    public CellType CellType { get; set; }
    public CardColor CardColor { get; set; }
    public int CardStar { get; set; }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }
    }

    public bool OnHold()
    {
        return onHold != null && onHold();
    }

    public bool OnHoldHover(bool isHover)
    {
        return onHoldHover != null && onHoldHover(isHover);
    }
}

public static class IconUtils
{
    /// <summary>
    /// An icon cell of the icon ("atlas/sprite") alone.
    /// </summary>
    public static IDisplayIcon ToDisplayIconEx(this string icon, string center, string bottom, bool isNew, bool isLocked)
    {
        return new DisplayIcon { Icon = icon, CenterInfo = center, BottomInfo = bottom, isNew = isNew, isLocked = isLocked };
    }

    /// <summary>
    /// The card's icon cell, titled with the card's name.
    /// </summary>
    public static IDisplayIcon ToDisplayIconEx(this DataCard card, string center, string bottom, bool isNew, bool isLocked,
        int star = 0, CardFlag flag = CardFlag.CARD_FLAG_NULL, CardColor color = CardColor.CARD_COLOR_NULL,
        DisplayIconStatus status = DisplayIconStatus.Normal, Action onClick = null, Func<bool> onHold = null, Func<bool, bool> onHoldHover = null)
    {
        DisplayIcon icon = Titled(card.Conf.name, card.Conf.icon, center, bottom, isNew, isLocked, star, flag, color, status, onClick, onHold, onHoldHover);
        icon.card = card;
        return icon;
    }

    /// <summary>
    /// The item's icon cell, titled with the item's name.
    /// </summary>
    public static IDisplayIcon ToDisplayIconEx(this DataItem item, string center, string bottom, bool isNew, bool isLocked,
        int star = 0, CardFlag flag = CardFlag.CARD_FLAG_NULL, CardColor color = CardColor.CARD_COLOR_NULL,
        DisplayIconStatus status = DisplayIconStatus.Normal, Action onClick = null, Func<bool> onHold = null, Func<bool, bool> onHoldHover = null)
    {
        return Titled(item.Conf.name, item.Conf.icon, center, bottom, isNew, isLocked, star, flag, color, status, onClick, onHold, onHoldHover);
    }

    private static DisplayIcon Titled(string name, string icon, string center, string bottom, bool isNew, bool isLocked, int star,
        CardFlag flag, CardColor color, DisplayIconStatus status, Action onClick, Func<bool> onHold, Func<bool, bool> onHoldHover)
    {
        return new DisplayIcon
        {
            title = Locale.L(name),
            Icon = icon,
            CenterInfo = center,
            BottomInfo = bottom,
            isNew = isNew,
            isLocked = isLocked,
            CardStar = star,
            CardFlag = flag,
            CardColor = color,
            Status = status,
            onClick = onClick,
            onHold = onHold,
            onHoldHover = onHoldHover,
        };
    }
}
