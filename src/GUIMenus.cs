using System;
using System.Collections;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// Shows a text menu: its title and an entry per button, named Menu0, Menu1... Back goes up a
/// submenu, and out of the menu at its top.
/// </summary>
public class GUITextMenu : UIElemScreen, IUIBackButton
{
    private CmdTextMenu cmd;
    private UILabel title;
    private GameObject items;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        items = UiWidgets.Add(gameObject, "Items");
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        Hide();
        cmd = (CmdTextMenu)command;
        cmd.OnChange += Refresh;
        Refresh();
        gameObject.SetActive(true);
    }

    private void Refresh()
    {
        title.text = cmd.Title;
        items.ClearAllChild();
        int index = 0;
        foreach (object item in cmd.Current)
        {
            object picked = item;
            UiWidgets.Button(items, "Menu" + index++, cmd.TitleOf(item), () => cmd.Select(picked));
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(CmdTextMenu) };
    }

    public override void Hide()
    {
        if (cmd != null)
        {
            cmd.OnChange -= Refresh;
        }
        gameObject.SetActive(false);
    }

    public override object Command
    {
        get { return cmd; }
    }

    public void OnBackButtonClick()
    {
        if (!cmd.Back())
        {
            Bean<SceneMainMenu>.Instance.NavigatorReturn();
        }
    }

    public bool BackButtonVisible
    {
        get { return true; }
    }

    public bool AllowTwiceClickBackButton
    {
        get { return true; }
    }

    public string BackButtonText
    {
        get { return Locale.L("mainmenu.backbutton.back"); }
    }
}

/// <summary>
/// Shows an icon selection: its title and its icons, named Icon0, Icon1...; the icons are shown
/// again whenever the selection says they changed, or the role's cards change.
/// </summary>
public class GUIIconList : UIElemScreen
{
    private CmdIconListSelection cmd;
    private UILabel title;
    protected UIList list;

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        list = UiWidgets.Add(gameObject, "Icons").AddComponent<UIList>();
        Bean<CardMan>.Instance.OnCardChange += OnCardChange;
    }

    void OnDestroy()
    {
        Bean<CardMan>.Instance.OnCardChange -= OnCardChange;
    }

    private void OnCardChange()
    {
        if (cmd != null && gameObject.activeSelf)
        {
            Refresh();
        }
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        Hide();
        cmd = (CmdIconListSelection)command;
        cmd.OnDataItemChange += Refresh;
        Refresh();
        gameObject.SetActive(true);
    }

    private void Refresh()
    {
        title.text = cmd.Title;
        // GetData sets where the separator goes, so it is read after.
        var icons = new List<IDisplayIcon>(cmd.GetData());
        list.Show(icons, cmd.SeparatorLocation);
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(CmdIconListSelection) };
    }

    public override void Hide()
    {
        if (cmd != null)
        {
            cmd.OnDataItemChange -= Refresh;
        }
        gameObject.SetActive(false);
    }

    public override object Command
    {
        get { return cmd; }
    }
}

// The card bag: the role's cards; ready for a tutorial a frame after it shows.
public class GUICardPack : GUIIconList
{
    public override IEnumerator PlayAnimation(UIElemAnimation anim)
    {
        if (anim == UIElemAnimation.ShowPushStack || anim == UIElemAnimation.ShowPopStack)
        {
            yield return null;
            Bean<SceneTutorial>.Instance.OnAnimationCheckpoint(TutorialPoint.InventoryReady);
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(CmdCardList) };
    }

    /// <summary>
    /// Where the card's icon is; an empty box if the bag does not show it.
    /// </summary>
    public Bounds BoundsOfCard(DataCard card)
    {
        return TutorialMan.GetBounds(list.CellOf(icon => icon.card != null && icon.card.serial == card.serial));
    }
}
