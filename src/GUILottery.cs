/*
 * A lottery screen. Awake builds the kind buttons, the labels, a GUILotteryScene with one chest
 * per kind, and a GUILotteryCardList from a card template. SetKind shows the kind's prices and
 * restarts the scene. StartDraw checks the VIP level and the role's funds, then starts Draw, which
 * commits the lottery, plays the roll and reveal animations, raises onContentChange and writes the
 * result text. The drawing flag is shared by SetKind, StartDraw and Draw, and keeps any kind
 * change or new draw out while a draw runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The lottery: its kinds (FriendShip, Cash, VIP), what a draw of the kind costs, DrawOne and DrawTen.
/// The kind's place and chest come up through GUILotteryScene; a draw rolls the chest, then
/// GUILotteryCardList shows what came, slot by slot, and Result says it in words.
/// </summary>
public class GUILottery : UIElemScreen, IUIDynamicElem
{
    public class Cmd
    {
    }

    /// <summary>
    /// The order of the kind buttons. Each button is named by KindName.
    /// </summary>
    private static readonly LotteryType[] Kinds = { LotteryType.LotteryType_FriendShip, LotteryType.LotteryType_Cash, LotteryType.LotteryType_VIP };

    private Cmd cmd;
    /// <summary>
    /// The kind starts as Cash and is kept across shows.
    /// </summary>
    private LotteryType kind = LotteryType.LotteryType_Cash;
    private UILabel cost;
    private UILabel result;
    private GUILotteryScene scene;
    private GUILotteryCardList cardList;
    private bool drawing;
    private Action onContentChange;

    void Awake()
    {
        UiWidgets.Label(gameObject, "Title", Locale.L("lottery.title"));
        foreach (LotteryType k in Kinds)
        {
            // The copy gives each button's lambda its own kind.
            LotteryType picked = k;
            UiWidgets.Button(gameObject, KindName(k), Locale.L("lottery.kind." + KindName(k)), () => SetKind(picked));
        }
        cost = UiWidgets.Label(gameObject, "Cost", "");
        UiWidgets.Button(gameObject, "DrawOne", Locale.L("lottery.draw.one"), () => StartDraw(1));
        UiWidgets.Button(gameObject, "DrawTen", Locale.L("lottery.draw.ten"), () => StartDraw(10));
        result = UiWidgets.Label(gameObject, "Result", "");
        scene = MakeScene(UiWidgets.Add(gameObject, "LotteryScene"));
        cardList = MakeCardList(UiWidgets.Add(gameObject, "LotteryCards"));
    }

    private static string KindName(LotteryType type)
    {
        // Each kind's name must begin with the prefix. LotteryType_FriendShip gives "FriendShip".
        return type.ToString().Substring("LotteryType_".Length);
    }

    /// <summary>
    /// The scene's camera, background, chests (each with its clips) and the names of its places.
    /// </summary>
    private static GUILotteryScene MakeScene(GameObject go)
    {
        GUILotteryScene s = go.AddComponent<GUILotteryScene>();
        s.cameraLottery = UiWidgets.Add(go, "Camera").AddComponent<Camera>();
        s.sceneBg = UiWidgets.Add(go, "Background");
        s.cashBox = Chest(go, "CashBox");
        s.friendBox = Chest(go, "FriendBox");
        s.vipBox = Chest(go, "VipBox");
        s.cashLocation = "lottery_cash";
        s.friendLocation = "lottery_friend";
        s.vipLocation = "lottery_vip";
        s.enterAnim = "enter";
        s.rollOneAnim = "rollone";
        s.rollTenAnim = "rollten";
        s.standAnim = "stand";
        return s;
    }

    private static GameObject Chest(GameObject parent, string name)
    {
        GameObject box = UiWidgets.Add(parent, name);
        Animation anim = UiWidgets.Add(box, "Chest").AddComponent<Animation>();
        // These clip names must match the animation names MakeScene gives the scene.
        string[] clips = { "enter", "rollone", "rollten", "stand" };
        float[] lengths = { 0.5f, 0.5f, 1f, 1f };
        for (int i = 0; i < clips.Length; i++)
        {
            anim.AddClip(new AnimationClip { length = lengths[i] }, clips[i]);
        }
        // All chests start inactive.
        box.SetActive(false);
        return box;
    }

    /// <summary>
    /// The list's slots come from the card prefab: a slot flies its Fly object, with the Card and
    /// its Info on it, in from below.
    /// </summary>
    private static GUILotteryCardList MakeCardList(GameObject go)
    {
        GUILotteryCardList list = go.AddComponent<GUILotteryCardList>();
        list.cardArea = UiWidgets.Add(go, "Slots");
        list.flySrc = UiWidgets.Add(go, "FlySrc").transform;
        // FlySrc is 300 units below the list's origin.
        list.flySrc.localPosition = new Vector3(0, -300, 0);
        list.flyTargetCenter = UiWidgets.Add(go, "FlyTarget").transform;
        GameObject prefab = UiWidgets.Add(go, "CardPrefab");
        GUILotteryCard card = prefab.AddComponent<GUILotteryCard>();
        card.animationRoot = UiWidgets.Add(prefab, "Fly");
        card.card = UiWidgets.Label(card.animationRoot, "Card", "").gameObject;
        card.card.AddComponent<GUICardItemNormal>();
        card.infoLabel = UiWidgets.Label(card.animationRoot, "Info", "");
        card.birthEffect = UiWidgets.Add(prefab, "Birth");
        card.showRedEffect = UiWidgets.Add(prefab, "Red");
        card.showGreenEffect = UiWidgets.Add(prefab, "Green");
        card.showBlueEffect = UiWidgets.Add(prefab, "Blue");
        card.showYellowEffect = UiWidgets.Add(prefab, "Yellow");
        card.showPurpleEffect = UiWidgets.Add(prefab, "Purple");
        card.flyEffects = new[] { UiWidgets.Add(prefab, "FlyEffect0"), UiWidgets.Add(prefab, "FlyEffect1") };
        // The template is kept inactive so that it does not show itself.
        prefab.SetActive(false);
        list.prefabCard = prefab;
        return list;
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        // Unlike the other screens, every Show resets the screen: it clears the result, resets the
        // card list and restarts the scene for the current kind.
        cmd = (Cmd)command;
        gameObject.SetActive(true);
        result.text = "";
        cardList.Init();
        cardList.Reset();
        SetKind(kind);
    }

    /// <summary>
    /// The scene starts again for the kind: its place loads and its chest comes in.
    /// </summary>
    private void SetKind(LotteryType type)
    {
        // The kind, and with it the prices, cannot change while a draw runs.
        if (drawing)
        {
            return;
        }
        kind = type;
        bool inCash;
        // Both calls use the same kind, so the second call's inCash is the one the label goes by.
        // The label shows the price of one draw and of ten.
        int one = TaskLottery.Cost(kind, 1, out inCash);
        int ten = TaskLottery.Cost(kind, 10, out inCash);
        cost.text = Locale.L(inCash ? "lottery.cost.cash" : "lottery.cost.friendship", one, ten);
        // Turning the scene off and on again restarts its GameObject before Enter runs.
        scene.gameObject.SetActive(false);
        scene.gameObject.SetActive(true);
        Co.Start(Enter());
    }

    private IEnumerator Enter()
    {
        // The place loads first, then the background shows, then the chest's enter animation
        // plays.
        yield return scene.LoadLotteryScene(kind);
        scene.SetSceneBgShow(true);
        yield return scene.PlayEnterAnimation();
    }

    private void StartDraw(int count)
    {
        if (drawing)
        {
            return;
        }
        // The VIP level is checked before the price. For example, a price of 300 cash against 250
        // cash shows the short message with 300.
        if (!TaskLottery.IsOpen(kind, Bean<GameData>.Instance.net.vip.level))
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("lottery.vip.need"));
            return;
        }
        bool inCash;
        int price = TaskLottery.Cost(kind, count, out inCash);
        DataRoleSystem role = Bean<GameData>.Instance.net.role;
        if ((inCash ? role.cash : role.friendpoint) < price)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L(inCash ? "lottery.short.cash" : "lottery.short.friendship", price));
            return;
        }
        Co.Start(Draw(count));
    }

    private IEnumerator Draw(int count)
    {
        drawing = true;
        result.text = "";
        TaskLottery.Result got = null;
        // got is set only through the callback. When it stays null, no animation plays and only
        // the drawing flag is reset.
        yield return GUICardViewAndCultivate.CommitAndTell(Bean<CardMan>.Instance.CommitLottery(kind, count, r => got = r), null);
        if (got != null)
        {
            cardList.Reset();
            // A count of 1 plays the one-card roll, and any other count plays the ten-card roll,
            // which also takes the kind.
            if (count == 1)
            {
                yield return scene.PlayRollOneAnimation();
                yield return cardList.PlayOneRollShowAnimation(got.cards, got.items);
            }
            else
            {
                yield return scene.PlayRollTenAnimation();
                yield return cardList.PlayTenRollShowAnimation(got.cards, got.items, kind);
            }
            // Listeners hear of the changed funds after the reveal and before the stand animation.
            if (onContentChange != null)
            {
                onContentChange();
            }
            yield return scene.PlayStandAnimation();
            // The result lists the cards first, then each item with its name and count.
            result.text = Locale.L("lottery.result", string.Join(", ", got.cards.Select(Text).Concat(got.items.Select(i => Locale.L("cards.bag.item", Locale.L(i.Conf.name), i.count))).ToArray()));
        }
        drawing = false;
    }

    private static string Text(DataCard card)
    {
        // A card thrown away in favor of a higher card is shown with its count and the name of its
        // soul stone item.
        if (card.CardAddResult.type == CardAddResult.AddTye.THROWED_BY_HIGHER_CARD)
        {
            return Locale.L("lottery.result.thrown", Locale.L(card.Conf.name), card.CardAddResult.count, Locale.L(Config.Get<ConfItem>(card.ConfSuite.soul_stone_item_id).name));
        }
        return Locale.L("lottery.result.card", Locale.L(card.Conf.name), card.lv);
    }

    /// <summary>
    /// A draw changes the role's cash or friend points.
    /// </summary>
    public void AddOnContentChange(Action action)
    {
        // This is a multicast delegate. Adding the same action twice makes it run twice, and each
        // removal takes away one of them.
        onContentChange += action;
    }

    public void RemoveOnContentChange(Action action)
    {
        onContentChange -= action;
    }

    /// <summary>
    /// The slots go with the screen, and the tip of a tapped one with them.
    /// </summary>
    public override void Hide()
    {
        // The card list is hidden before the base screen is hidden.
        cardList.Hide();
        base.Hide();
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
/// A card cell: its label shows the icon's data. A tap shows the icon's tip, another takes it
/// away, as holding it would; so does the cell's going.
/// </summary>
public class GUICardItemNormal : MonoBehaviour
{
    /// <summary>
    /// This stays null when the icon is not an IUIListDataItem, and then taps do nothing.
    /// </summary>
    private IUIListDataItem item;
    private bool holding;

    public void SetIcon(IDisplayIcon icon)
    {
        DisplayIcon shown = icon as DisplayIcon;
        // The parts are the DisplayIcon's title, the icon, the center info and the bottom info,
        // and null or empty parts are left out. A null title, Icon "x", an empty CenterInfo and
        // BottomInfo "3" give "x 3".
        string[] parts = { shown != null ? shown.title : null, icon.Icon, icon.CenterInfo, icon.BottomInfo };
        GetComponent<UILabel>().text = string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)).ToArray());
        item = icon as IUIListDataItem;
        holding = false;
        // Assigning onClick replaces the earlier handler, so repeated SetIcon calls do not stack
        // taps.
        UIEventListener.Get(gameObject).onClick = go => OnHoldTap();
    }

    void OnDisable()
    {
        // A cell disabled while holding toggles once more, so the tip is taken away.
        if (holding)
        {
            OnHoldTap();
        }
    }

    private void OnHoldTap()
    {
        if (item != null)
        {
            // Each tap flips the flag and passes the new state on to the item.
            holding = !holding;
            item.OnHoldHover(holding);
        }
    }
}
