using System;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The main menu: the role's bar on top, the navigator's screens, the bottom row of buttons that
/// open the main parts, and the back and option buttons of the top screen.
/// To add a part: a screen is a MonoBehaviour that implements IUIElem and shows commands of its
/// own types (AddScreen); a bottom button opens a command (AddBottomButton).
/// </summary>
public class GUIMainMenu : MonoBehaviour
{
    /// <summary>
    /// Back clicks this soon after one are dropped on a screen that does not allow them.
    /// </summary>
    private const float BackClickGuard = 0.3f;

    public UIStack uiContent;
    public GUINavigator uiNavigator;
    public GUIRender3dToTexture uiRender3dToTexture;
    private GameObject content;
    private GameObject bottom;
    private GameObject back;
    private GameObject option;
    private UILabel roleInfo;
    private IUIDynamicElem watched;
    private float lastBackClick = -1;

    void Awake()
    {
        roleInfo = UiWidgets.Label(UiWidgets.Add(gameObject, "Top"), "Role", "");
        content = UiWidgets.Add(gameObject, "Content");
        uiContent = new UIStack();
        uiContent.OnChange += OnTopChange;
        uiRender3dToTexture = UiWidgets.Add(gameObject, "Render3d").AddComponent<GUIRender3dToTexture>();
        bottom = UiWidgets.Add(gameObject, "Bottom");
        back = UiWidgets.Button(gameObject, "Back", "", OnBack);
        option = UiWidgets.Button(gameObject, "Option", "", OnOption);

        AddScreen<GUIGlobalMap>("GlobalMap");
        AddScreen<GUIRegionMap>("RegionMap");
        AddActivityMap();
        AddScreen<GUIBattleTeam>("BattleTeam");
        AddScreen<GUITextMenu>("TextMenu");
        AddScreen<GUICardPack>("CardPack");
        AddScreen<GUIIconList>("IconList");
        AddScreen<GUITextList>("TextList");
        AddScreen<GUIFriends>("FriendPanel");
        AddScreen<GUISendMail>("SendMail");
        AddScreen<GUIShop>("ShopPanel");
        AddScreen<GUIGallery>("GalleryPanel");
        AddScreen<GUICardViewAndCultivate>("CardView");
        AddScreen<GUIMainDialogEquipInfo>("EquipInfo");
        AddScreen<GUIMainDialogCardLink>("CardLink");
        AddScreen<GUILottery>("LotteryScreen");

        SceneMainMenu menu = Bean<SceneMainMenu>.Instance;
        uiNavigator = new GUINavigator(bottom.transform);
        AddBottomButton("Map", "mainmenu.bottom.map", menu.TryNavigatorResetGlobalMap);
        AddBottomButton("Team", "mainmenu.bottom.team", () => menu.NavigatorReset(new GUIBattleTeam.Cmd(null)));
        AddBottomButton("Dungeons", "mainmenu.bottom.dungeons", () => menu.NavigatorReset(new CmdDungeonSelection()));
        AddBottomButton("Friends", "mainmenu.bottom.friends", () => menu.NavigatorReset(new GUIFriends.Cmd()));
        AddBottomButton("Gallery", "mainmenu.bottom.gallery", () => menu.NavigatorReset(new GUIGallery.Cmd()));
        AddBottomButton("Shop", "mainmenu.bottom.shop", () => menu.NavigatorReset(new GUIShop.Cmd()));
        AddBottomButton("Cards", "mainmenu.bottom.cards", () => menu.NavigatorReset(new CmdCardList()));
        AddBottomButton("Bag", "mainmenu.bottom.bag", () => menu.NavigatorReset(new CmdBag()));
        AddBottomButton("Lottery", "mainmenu.bottom.lottery", () => menu.NavigatorReset(new GUILottery.Cmd()));
        AddBottomButton("Replay", "mainmenu.bottom.replay", () => StartOrTell(Singleton<FightDebugReplayRecorder>.Instance.LastReplay, r => GameFight.BeginReplayFrom(r, 0), "mainmenu.replay.none"));
        AddBottomButton("Image", "mainmenu.bottom.image", () => StartOrTell(FightDebugUtils.LoadXML(AppConfig.path.DebugReplayFolder + "/replay_last_desync.xml"), GameFight.BeginLocalFightFromImage, "mainmenu.image.none"));
        AddBottomButton("Report", "mainmenu.bottom.report", GameLogSender.SendLogAsBugReport);
        Bean<CardMan>.Instance.OnCardChange += RefreshBars;
    }

    void OnDestroy()
    {
        Bean<CardMan>.Instance.OnCardChange -= RefreshBars;
    }

    // The fight (the last one's replay, the image kept of a replay that went wrong) starts, or
    // the player is told that there is none.
    private static void StartOrTell<T>(T fight, Action<T> start, string noneKey) where T : class
    {
        if (fight != null)
        {
            start(fight);
        }
        else
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L(noneKey));
        }
    }

    public T AddScreen<T>(string name) where T : Component, IUIElem, new()
    {
        T screen = UiWidgets.Add(content, name).AddComponent<T>();
        uiContent.Register(screen);
        return screen;
    }

    public GameObject AddBottomButton(string name, string textKey, Action onClick)
    {
        return UiWidgets.Button(bottom, name, Locale.L(textKey), onClick);
    }

    /// <summary>
    /// Shows or hides the role's bar and the bottom buttons.
    /// </summary>
    public void SetTopAndBottomVisible(bool visible)
    {
        roleInfo.gameObject.SetActive(visible);
        bottom.SetActive(visible);
    }

    /// <summary>
    /// The activity map's buildings are colliders with their names; its panels sit below it.
    /// </summary>
    private void AddActivityMap()
    {
        GameObject go = UiWidgets.Add(content, "ActivityMap");
        GUIActivityMap map = go.AddComponent<GUIActivityMap>();
        map.mapPanels = UiWidgets.Add(go, "Panels");
        map.mapPanels.AddComponent<GUIMapPanels>();
        map.alliance = Building(go, "Alliance", "maparea_alliance_name");
        map.endless = Building(go, "Endless", "maparea_endless_name");
        map.petchips = Building(go, "Petchips", "maparea_petchips_name");
        map.puzzle = Building(go, "Puzzle", "maparea_puzzle_name");
        map.pvp = Building(go, "Pvp", "maparea_pvp_name");
        map.ranking = Building(go, "Ranking", "maparea_ranking_name");
        map.newEndless = UiWidgets.Label(go, "NewEndless", "").gameObject.AddComponent<GUINewIndicator>();
        map.newPetchips = UiWidgets.Label(go, "NewPetchips", "").gameObject.AddComponent<GUINewIndicator>();
        map.newPuzzle = UiWidgets.Label(go, "NewPuzzle", "").gameObject.AddComponent<GUINewIndicator>();
        uiContent.Register(map);
    }

    private static Collider Building(GameObject map, string name, string textKey)
    {
        return UiWidgets.Label(map, name, Locale.L(textKey)).gameObject.AddComponent<Collider>();
    }

    private void OnTopChange()
    {
        if (watched != null)
        {
            watched.RemoveOnContentChange(RefreshBars);
        }
        watched = uiContent.Top as IUIDynamicElem;
        if (watched != null)
        {
            watched.AddOnContentChange(RefreshBars);
        }
        RefreshBars();
    }

    /// <summary>
    /// The role's bar, and the back and option buttons as the top screen wants them.
    /// </summary>
    public void RefreshBars()
    {
        DataRoleSystem role = Bean<GameData>.Instance.net.role;
        roleInfo.text = Locale.L("mainmenu.role", role.rolename, role.level, role.sp, role.SpMax, role.money, role.cash);
        IUIBackButton backButton = uiContent.Top as IUIBackButton;
        back.SetActive(backButton != null ? backButton.BackButtonVisible : uiContent.Count > 1);
        back.GetComponent<UILabel>().text = backButton != null ? backButton.BackButtonText : Locale.L("mainmenu.backbutton.back");
        IUIOptionButton optionButton = uiContent.Top as IUIOptionButton;
        option.SetActive(optionButton != null && optionButton.OptionButtonVisible);
        if (optionButton != null)
        {
            int num = optionButton.OptionButtonNum;
            option.GetComponent<UILabel>().text = num > 0 ? Locale.L("mainmenu.optionbutton.count", optionButton.OptionButtonText, num) : optionButton.OptionButtonText;
        }
    }

    private void OnBack()
    {
        IUIBackButton backButton = uiContent.Top as IUIBackButton;
        if (backButton != null && !backButton.AllowTwiceClickBackButton && lastBackClick >= 0 && Time.time - lastBackClick < BackClickGuard)
        {
            return;
        }
        lastBackClick = Time.time;
        if (backButton != null)
        {
            backButton.OnBackButtonClick();
        }
        else
        {
            uiContent.Pop(null);
        }
        RefreshBars();
    }

    private void OnOption()
    {
        IUIOptionButton optionButton = uiContent.Top as IUIOptionButton;
        if (optionButton != null && optionButton.OptionButtonEnabled)
        {
            optionButton.OnOptionButtonClick();
        }
    }
}

/// <summary>
/// The bottom row's buttons, in the order of the modules (ModuleName) that they open.
/// </summary>
public class GUINavigator
{
    private readonly Transform bottom;

    public GUINavigator(Transform bottom)
    {
        this.bottom = bottom;
    }

    public Transform TransOfButton(ModuleName module)
    {
        return (int)module < bottom.childCount ? bottom.GetChild((int)module) : null;
    }
}

/// <summary>
/// The 3D figures that a camera draws into the menu's texture; here nothing is drawn.
/// </summary>
public class GUIRender3dToTexture : MonoBehaviour
{
    public GUIMapAvatar3d uiMapAvatar;

    void Awake()
    {
        uiMapAvatar = UiWidgets.Add(gameObject, "MapAvatar").AddComponent<GUIMapAvatar3d>();
    }
}

/// <summary>
/// The role's figure on the map, which turns to the side it moves to.
/// </summary>
public class GUIMapAvatar3d : MonoBehaviour
{
    public bool facingLeft;
    private Vector3 lastPos;
    private bool placed;

    /// <summary>
    /// Called with the figure's place each frame; a move sideways turns it.
    /// </summary>
    public void SetDirectionAsUpdatePos(Vector3 worldPos)
    {
        if (placed && worldPos.x != lastPos.x)
        {
            facingLeft = worldPos.x < lastPos.x;
        }
        lastPos = worldPos;
        placed = true;
    }
}
