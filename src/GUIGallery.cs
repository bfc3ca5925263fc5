/*
 * A gallery screen. Awake builds its widgets once. Show makes a new GalleryGroupList when the
 * command is new and chooses the lowest gallery id. Refresh redraws the total count, one button
 * per group, and the chosen group's description, claim button and card icons. A group button
 * reports its id back through Choose, and Claim commits the award of the group chosen at the time
 * of the tap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The card gallery: the cards collected of all (Count), a row per group (Group0, Group1...,
/// the award claimable first); a tap chooses a group, whose cards show as icons (Icon0...) and
/// whose award is claimed with Claim once every card of it is the role's.
/// </summary>
public class GUIGallery : UIElemScreen
{
    public class Cmd
    {
    }

    private Cmd cmd;
    private UILabel count;
    private GameObject groups;
    private UILabel desc;
    private GameObject claim;
    private UIList cards;
    private GalleryGroupList list;
    /// <summary>
    /// The id of the group shown in detail. It starts at the lowest gallery id, or 0 when there are
    /// none.
    /// </summary>
    private int chosen;

    void Awake()
    {
        UiWidgets.Label(gameObject, "Title", Locale.L("mainmenu.gallery.title"));
        count = UiWidgets.Label(gameObject, "Count", "");
        groups = UiWidgets.Add(gameObject, "Groups");
        desc = UiWidgets.Label(gameObject, "Desc", "");
        claim = UiWidgets.Button(gameObject, "Claim", Locale.L("mainmenu.gallery.claim"), () => Co.Start(Claim(chosen)));
        cards = UiWidgets.Add(gameObject, "Cards").AddComponent<UIList>();
        // GalleryMan is refreshed here and again in every Show.
        Bean<GalleryMan>.Instance.Refresh();
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // The list == null test makes sure the list exists on the first show, even when that
        // show's command equals the initial null cmd.
        if (command != cmd || list == null)
        {
            cmd = (Cmd)command;
            list = new GalleryGroupList(new CmdGallery(), Choose);
            // Keys {12, 3, 7} give 3. No keys give 0, which matches no group, so nothing is shown
            // in detail.
            chosen = Config.gallerys.Keys.DefaultIfEmpty(0).Min();
        }
        Bean<GalleryMan>.Instance.Refresh();
        gameObject.SetActive(true);
        Refresh();
    }

    private void Choose(int groupId)
    {
        chosen = groupId;
        Refresh();
    }

    private void Refresh()
    {
        list.RefreshSelf(chosen);
        count.text = Locale.L("mainmenu.gallery.count", list.GetCountInfo());
        groups.ClearAllChild();
        int i = 0;
        CmdGallery.CardGalleryGroup shown = null;
        foreach (CmdGallery.CardGalleryGroup group in list)
        {
            CmdGallery.CardGalleryGroup g = group;
            // The post-increment names the buttons Group0, Group1 and so on in the list's order.
            UiWidgets.Button(groups, "Group" + i++, GroupText(g), g.OnClick);
            if (g.Conf.id == chosen)
            {
                shown = g;
            }
        }
        desc.text = shown != null ? shown.GroupDesc() : "";
        // The claim button shows only when the chosen group was found and GalleryMan allows its
        // award.
        claim.SetActive(shown != null && Bean<GalleryMan>.Instance.CanClaimAward(shown.Conf));
        cards.Show(shown != null ? shown.GetGalleryData().Cast<IDisplayIcon>() : Enumerable.Empty<IDisplayIcon>(), -1);
    }

    private static string GroupText(CmdGallery.CardGalleryGroup group)
    {
        string number;
        IDisplayIcon award = group.AwardIcon(out number);
        // A claimed award shows the "got" text. Otherwise the award icon's BottomInfo is shown,
        // falling back to its CenterInfo, and a group with no award icon shows nothing.
        string awardText = group.GetAwardState() == DataCardGallery.CardGalleryAwardState.Got ? Locale.L("mainmenu.gallery.award.got")
            : award != null ? Locale.L("mainmenu.gallery.award", award.Icon, award.BottomInfo ?? award.CenterInfo) : "";
        string text = Locale.L("mainmenu.gallery.group", group.GroupName(), group.GroupCountInfo(), awardText);
        // A group whose status is Normal gets " *" after its text.
        return group.Status == DisplayIconStatus.Normal ? text + " *" : text;
    }

    private IEnumerator Claim(int groupId)
    {
        // Hiding the button stops a second tap during the request; the Refresh below decides again
        // whether it shows.
        claim.SetActive(false);
        var wait = Bean<GalleryMan>.Instance.CommitGalleryAward(groupId);
        yield return wait.Wait();
        if (wait.Result.IsAccpeted)
        {
            // groupId was fixed at the tap, so the message names that group even if another group
            // has been chosen since.
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.gallery.claimed", Locale.L(Config.gallerys[groupId].name)));
            Bean<SceneMainMenu>.Instance.GetGui().RefreshBars();
        }
        // The screen is redrawn only while it is still active, whether the claim was accepted or
        // not.
        if (gameObject.activeSelf)
        {
            Refresh();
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
