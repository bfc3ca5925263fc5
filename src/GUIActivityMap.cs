/*
 * Drives the activity map screen: six building colliders route clicks to region lists or the
 * ranking view, and a GUIMapPanels stack shows regions, dungeon lists and dungeon details over the
 * map. UIStack shows it through Show, which runs the lazy Start setup, stores or translates the
 * incoming command and refreshes the new-content counters on three buildings. A panel command
 * queues a coroutine that PlayAnimation waits on after the show transition. Content-change events
 * from the panel stack are relayed to this element's own listeners. The back button either pops
 * the top panel or leaves for the global map.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Dravonix;
using Dravonix.Unity;
using UnityEngine;

public class GUIActivityMap : MonoBehaviour, IUIBackButton, IUIDynamicElem, IUIElem, IUIOptionButton
{
    /// <summary>
    /// Must carry a GUIMapPanels component; Start fetches it into uiMapPanels, which almost every
    /// method here then uses.
    /// </summary>
    [HasComponent(typeof(GUIMapPanels))]
    public GameObject mapPanels;
    public Collider alliance;
    public Collider endless;
    public Collider petchips;
    public Collider puzzle;
    public Collider pvp;
    public Collider ranking;
    /// <summary>
    /// Badge counters for buildings 1, 3 and 2 respectively; alliance, pvp and ranking have none.
    /// </summary>
    public GUINewIndicator newEndless;
    public GUINewIndicator newPuzzle;
    public GUINewIndicator newPetchips;
    /// <summary>
    /// Returned through the Command property; replaced with a fresh empty Cmd whenever a panel
    /// command arrives.
    /// </summary>
    Cmd cmd;
    bool started;
    MapMan mapMan;
    GUIMapPanels uiMapPanels;
    /// <summary>
    /// Listeners kept without duplicates; fired on show transitions and whenever the panel stack
    /// reports a content change.
    /// </summary>
    readonly List<Action> onContentChange = new List<Action>();
    /// <summary>
    /// Panel coroutine built by HandleCommand and consumed once by PlayAnimation; since it is an
    /// iterator, none of its body runs until it is yielded.
    /// </summary>
    IEnumerator queuedCmdAnimation;

    void Start()
    {
        // Guarded by started so Show, Hide and GetMapPanels can run the setup before Unity calls
        // Start, and the later Unity call then does nothing.
        if (started)
            return;
        started = true;

        uiMapPanels = mapPanels.GetComponentEx<GUIMapPanels>();
        uiMapPanels.AddContentChangeListener(NotifyContentChange);

        mapMan = Bean<MapMan>.Instance;
        InitEvents();
    }

    void InitEvents()
    {
        // Indices must match OnClickBuilding and BuildingTitle: 0 alliance, 1 endless, 2 petchips,
        // 3 puzzle, 4 pvp, 5 ranking.
        alliance.OnClick(()=>OnClickBuilding(0));
        endless.OnClick(()=>OnClickBuilding(1));
        petchips.OnClick(()=>OnClickBuilding(2));
        puzzle.OnClick(()=>OnClickBuilding(3));
        pvp.OnClick(()=>OnClickBuilding(4));
        ranking.OnClick(()=>OnClickBuilding(5));
    }

    void OnDestroy()
    {
        // uiMapPanels stays null if Start never ran, in which case no listener was registered.
        if (uiMapPanels != null)
        {
            uiMapPanels.RemoveContentChangeListener(NotifyContentChange);
        }
    }

    public void Show(object command, UIStack stack, object lastResult)
    {
        // Start must precede HandleCommand and RefreshNewIndicators, which rely on mapMan and
        // uiMapPanels being set.
        Start();
        HandleCommand(command);

        this.SetActiveEx(true);
        RefreshNewIndicators();
    }

    // Called by UIStack only. (For animations)
    public IEnumerator PlayAnimation(UIElemAnimation anim)
    {
        switch (anim)
        {
            case UIElemAnimation.ShowPushStack:
            case UIElemAnimation.ShowPopStack:
                // Avoid overlapped with Component show. (Avoid teared screenshot)
                yield return new WaitForSeconds(0.1f);
                // The 0.1 s wait keeps listeners from reacting while the component is still
                // appearing.
                NotifyContentChange();
                break;
            case UIElemAnimation.HidePopStack:
            case UIElemAnimation.HidePushStack:
                uiMapPanels.ClearImmediate();
                break;
        }

        // Wait for queued animation command
        if (queuedCmdAnimation != null)
            yield return queuedCmdAnimation;
        queuedCmdAnimation = null;
    }

    // Called by UIStack only.
    public ICollection<Type> GetCommandTypes()
    {
        // Each type listed here is one that HandleCommand recognises.
        return new Type[]
        {
            typeof(Cmd),
            typeof(GUIMapCmdShowActivityDungeonDetails),
            typeof(GUIMapCmdShowActivityDungeonList),
            typeof(GUIMapCmdShowActivityRegions),
        };
    }

    // Called by UIStack only.
    public void Hide()
    {
        Start();
        uiMapPanels.ClearImmediate();
        this.SetActiveEx(false);
    }

    // Called by UIStack only.
    public object Command { get { return cmd; } }

    void HandleCommand(object command)
    {
        // A plain Cmd is stored as is; the other three types store a fresh Cmd and queue the
        // matching panel coroutine. Any other type leaves cmd and the queue unchanged.
        if (command is Cmd)
        {
            cmd = command as Cmd;
        }

        else if (command is GUIMapCmdShowActivityDungeonDetails)
        {
            cmd = new Cmd();

            var detailCmd = command as GUIMapCmdShowActivityDungeonDetails;
            queuedCmdAnimation = ShowDungeonDetailsAnimation(detailCmd.dungeon);
        }

        else if (command is GUIMapCmdShowActivityDungeonList)
        {
            cmd = new Cmd();

            var listCmd = command as GUIMapCmdShowActivityDungeonList;
            queuedCmdAnimation = ShowDungeonListAnimation(listCmd.region);
        }

        else if (command is GUIMapCmdShowActivityRegions)
        {
            cmd = new Cmd();
            var regionsCmd = command as GUIMapCmdShowActivityRegions;
            // The regions for this index are looked up only when PlayAnimation yields the
            // coroutine, not at this point.
            queuedCmdAnimation = ShowRegionListAnimation(regionsCmd.activityMapIndex);
        }
    }

    void RefreshNewIndicators()
    {
        // Arguments are building indices from InitEvents; each badge gets DungeonMan's count of
        // new dungeons across that building's active regions.
        var regions = mapMan.GetActiveActivityRegions(1); // endless
        newEndless.SetNum(Bean<DungeonMan>.Instance.CountOfNewActivityDungeon(regions));

        regions = mapMan.GetActiveActivityRegions(2); // petchips
        newPetchips.SetNum(Bean<DungeonMan>.Instance.CountOfNewActivityDungeon(regions));

        regions = mapMan.GetActiveActivityRegions(3); // puzzle
        newPuzzle.SetNum(Bean<DungeonMan>.Instance.CountOfNewActivityDungeon(regions));
    }

    IEnumerator ShowDungeonDetailsAnimation(MapDungeon dungeon)
    {
        yield return uiMapPanels.ShowDungeonDetails(dungeon, true);
    }

    IEnumerator ShowDungeonListAnimation(MapRegion region)
    {
        yield return uiMapPanels.ShowMapDungeonList(region, true);
    }

    IEnumerator ShowRegionListAnimation(int index)
    {
        var regions = mapMan.GetActiveActivityRegions(index);
        yield return uiMapPanels.ShowMapRegionList(regions, BuildingTitle(index));
    }

    public void OnClickBuilding(int index)
    {
        // alliance, endless, petchips, puzzle
        if (index == 0 || index == 1 || index == 2 || index == 3)
        {
            var regions = mapMan.GetActiveActivityRegions(index);
            if (regions.Count > 0)
                Co.Start(ShowRegionList(regions, BuildingTitle(index)));
        }

        // ranking
        else if (index == 5)
        {
            Bean<SceneMainMenu>.Instance.TryRequireTopListAndShow();
        }
    }

    public GUIMapPanels GetMapPanels()
    {
        Start();
        return uiMapPanels;
    }

    IEnumerator ShowRegionList(List<MapRegion> regions, string title)
    {
        // Cameras stay locked for the PanelAnimation reason while the region list animates in, so
        // map clicks are ignored until EnableMapClick runs.
        DisableMapClick();
        yield return uiMapPanels.ShowMapRegionList(regions, title);
        EnableMapClick();
    }

    void DisableMapClick()
    {
        Bean<UiMan>.Instance.LockCameras(UiMan.LockReason.PanelAnimation);
    }

    void EnableMapClick()
    {
        Bean<UiMan>.Instance.UnlockCameras(UiMan.LockReason.PanelAnimation);
    }

    string BuildingTitle(int index)
    {
        // Titles come from Locale.L keys; any index outside 0 to 3, including one from a regions
        // command, gives an empty title.
        switch (index)
        {
            case 0: return Locale.L("maparea_alliance_name");
            case 1: return Locale.L("maparea_endless_name");
            case 2: return Locale.L("maparea_petchips_name");
            case 3: return Locale.L("maparea_puzzle_name");
            default: return string.Empty;
        }
    }

    #region Implements IUIOptionButton
    public void OnOptionButtonClick()
    {
        Bean<SceneMainMenu>.Instance.TryNavigatorResetRegionMap();
    }

    public string OptionButtonText
    {
        get { return Locale.L("mainmenu.map.switch.global"); }
    }

    public bool OptionButtonVisible
    {
        // The option button shows only while no panel is open over the map.
        get { return uiMapPanels.Top == null; }
    }

    public bool OptionDropdownVisible
    {
        get { return false; }
    }

    public string OptionButtonIcon
    {
        get { return Config.systemicons[SystemIconType.ICON_OPTION_ACTIVITY]; }
    }

    public int OptionButtonNum
    {
        get { return 0; }
    }

    public bool OptionButtonEnabled
    {
        get { return true; }
    }

    public IList OptionDropdownList()
    {
        return null;
    }
    #endregion

    #region Implements UI dynamic element
    public void AddOnContentChange(Action action)
    {
        // Adding the same delegate twice keeps one entry, so it is notified once per change.
        if (!onContentChange.Contains(action))
            onContentChange.Add(action);
    }

    public void RemoveOnContentChange(Action action)
    {
        onContentChange.Remove(action);
    }

    void NotifyContentChange()
    {
        // Listeners must not add or remove entries during this loop, since changing a List while
        // foreach enumerates it throws InvalidOperationException.
        foreach (var action in onContentChange)
            action();
    }
    #endregion

    #region Implements IUIBackButton
    public void OnBackButtonClick()
    {
        // pop panel
        if (uiMapPanels.Top != null)
        {
            RefreshNewIndicators();
            Co.Start(uiMapPanels.PopAndReturn());
        }
        // jump out
        else
        {
            Bean<SceneMainMenu>.Instance.TryNavigatorResetGlobalMap();
        }
    }

    public bool BackButtonVisible
    {
        get { return true; }
    }

    public bool AllowTwiceClickBackButton
    {
        get { return false; }
    }

    public string BackButtonText
    {
        get { return Locale.L("mainmenu.backbutton.back"); }
    }
    #endregion

    /// <summary>
    /// Empty marker type; HandleCommand treats it as a plain show of the map with no panel request.
    /// </summary>
    public class Cmd
    {
    }
}
