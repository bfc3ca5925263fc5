using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The world map: its areas side by side, each under clouds until one of its regions opens,
/// with a widget per world region, named Region&lt;id&gt;, that shows the region's state and its
/// activity flag; a tap opens the region's map. The role's figure stands at the current region;
/// after a fight that opens a region, the cleared region turns cleared, a new area comes out of
/// its clouds and the figure walks to the region. An Activity button opens the activity map
/// while an activity is open.
/// </summary>
public class GUIGlobalMap : UIElemScreen
{
    /// <summary>
    /// Shows the world map.
    /// </summary>
    public class Cmd
    {
    }

    private const float RegionSpacing = 100;

    private Cmd cmd;
    private UILabel notice;
    private GameObject activity;
    private GameObject world;
    private UIMapRegionSet regions;
    private MapAvatar avatar;
    private GUIMapRegionCreator creator;
    private GUIMapRegionFlagCreator flagCreator;
    private IEnumerator news;

    void Awake()
    {
        UiWidgets.Label(gameObject, "Title", Locale.L("mainmenu.map.title"));
        notice = UiWidgets.Label(gameObject, "Notice", "");
        GameObject prototypes = UiWidgets.Add(gameObject, "Prototypes");
        prototypes.SetActive(false);
        creator = new GUIMapRegionCreator(new GUIMapRegionCreator.Prototype
        {
            regionMapNormal = RegionPrototype(prototypes, "RegionNormal"),
            regionMapBoss = RegionPrototype(prototypes, "RegionBoss"),
        }, null);
        flagCreator = new GUIMapRegionFlagCreator(new GUIMapRegionFlagCreator.Prototype
        {
            regionActivityShowFlag = UiWidgets.Label(prototypes, "ActivityFlag", Locale.L("mainmenu.map.flag.activity")).gameObject,
        });
        world = UiWidgets.Add(gameObject, "World");
        activity = UiWidgets.Button(gameObject, "Activity", Locale.L("mainmenu.map.activity"),
            () => Bean<SceneMainMenu>.Instance.NavigatorAdvance(new GUIActivityMap.Cmd()));
    }

    private static GameObject RegionPrototype(GameObject parent, string name)
    {
        GameObject go = UiWidgets.Label(parent, name, "").gameObject;
        go.AddComponent<GUIMapRegion>();
        return go;
    }

    void Update()
    {
        if (avatar != null)
        {
            avatar.Update();
        }
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        gameObject.SetActive(true);
        MapMan map = Bean<MapMan>.Instance;
        Build(map.WorldAreas);
        regions.UpdateView();
        regions.SetWorldVisible(true, false);
        regions.SetActivityVisible(false, true);
        activity.SetActive(Enumerable.Range(0, 4).Any(i => map.GetActiveActivityRegions(i).Count > 0));

        MapRegion current = map.GetCurrentWorldRegion();
        GUIMapCmdUnlockRegion unlock = command as GUIMapCmdUnlockRegion;
        notice.text = "";
        news = null;
        if (current != null)
        {
            avatar.SetPos(RegionPosition(unlock != null && unlock.prev != null ? unlock.prev : current));
        }
        if (unlock != null && unlock.income != null)
        {
            notice.text = Locale.L("mainmenu.map.region.unlock", unlock.income.Conf.Name);
            if (unlock.prev == null || unlock.prev.area != unlock.income.area)
            {
                regions.SetAreaLock(unlock.income.area);
            }
            news = Unlock(unlock);
        }
        else if (command is GUIMapCmdAfterCreateRole)
        {
            notice.text = Locale.L("mainmenu.map.welcome", Bean<GameData>.Instance.net.role.rolename);
        }
        // Whatever came with the command is shown once; coming back shows the plain map.
        cmd = command as Cmd ?? new Cmd();
    }

    public override IEnumerator PlayAnimation(UIElemAnimation anim)
    {
        IEnumerator shown = news;
        news = null;
        if (shown != null && (anim == UIElemAnimation.ShowPushStack || anim == UIElemAnimation.ShowPopStack))
        {
            yield return shown;
        }
    }

    /// <summary>
    /// The region just cleared turns cleared, a new area comes out of its clouds, and the figure
    /// walks to the region that opened.
    /// </summary>
    private IEnumerator Unlock(GUIMapCmdUnlockRegion unlock)
    {
        if (unlock.prev != null)
        {
            yield return regions.GetRegion(unlock.prev).SwitchStateAnim(MapRegionState.MAP_REGION_STATE_INPROGRESS, MapRegionState.MAP_REGION_STATE_CLEARED);
        }
        if (unlock.prev == null || unlock.prev.area != unlock.income.area)
        {
            yield return regions.ShowUnlockArea(unlock.income.area);
        }
        regions.UpdateView();
        avatar.MoveTo(RegionPosition(unlock.income));
    }

    /// <summary>
    /// An area per world area, a slot per region in it, and the region set over them.
    /// </summary>
    private void Build(List<MapArea> mapAreas)
    {
        if (regions != null && regions.uiWorldAreas.Select(a => a.regions.Length).SequenceEqual(mapAreas.Select(a => a.regions.Count)))
        {
            return;
        }
        world.ClearAllChild();
        var areas = new GUIMapArea[mapAreas.Count];
        float x = 0;
        for (int a = 0; a < areas.Length; a++)
        {
            GameObject go = UiWidgets.Add(world, "Area" + a);
            go.transform.localPosition = new Vector3(x, 0, 0);
            areas[a] = go.AddComponent<GUIMapArea>();
            areas[a].clouds = new[] { UiWidgets.Label(go, "Clouds", Locale.L("mainmenu.map.clouds")).gameObject };
            areas[a].regions = new GameObject[mapAreas[a].regions.Count];
            for (int i = 0; i < areas[a].regions.Length; i++)
            {
                areas[a].regions[i] = UiWidgets.Add(go, "Slot" + mapAreas[a].regions[i].regionid);
                areas[a].regions[i].transform.localPosition = new Vector3(i * RegionSpacing, 0, 0);
            }
            x += areas[a].regions.Length * RegionSpacing;
        }
        GUIMapArea activityArea = UiWidgets.Add(world, "ActivityArea").AddComponent<GUIMapArea>();
        activityArea.regions = new GameObject[0];
        regions = new UIMapRegionSet();
        regions.OnClickRegion = OnClickRegion;
        regions.Init(areas, activityArea, UiWidgets.Add(world, "Road"), creator, creator, flagCreator);
        foreach (MapRegion region in mapAreas.SelectMany(a => a.regions))
        {
            GUIMapRegion widget = TransOfRegion(region).gameObject.GetComponentInChildren<GUIMapRegion>();
            widget.name = "Region" + region.regionid;
            widget.title = region.Conf.Name;
        }
        avatar = new MapAvatar(UiWidgets.Label(world, "Avatar", Locale.L("mainmenu.map.avatar")).gameObject);
    }

    public Transform TransOfRegion(MapRegion region)
    {
        return regions.GetRegionTransform(region.regionid, false);
    }

    private Vector3 RegionPosition(MapRegion region)
    {
        return TransOfRegion(region).position;
    }

    private void OnClickRegion(MapRegion region)
    {
        if (Bean<MapMan>.Instance.GetRegionState(region.regionid) == MapRegionState.MAP_REGION_STATE_LOCK)
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.map.region.locked"));
            return;
        }
        Bean<SceneMainMenu>.Instance.NavigatorAdvance(new GUIRegionMap.Cmd(region, 0, 0, null));
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(Cmd), typeof(GameMainMenu.CmdFromLogin), typeof(GUIMapCmdAfterCreateRole), typeof(GUIMapCmdUnlockRegion) };
    }

    public override object Command
    {
        get { return cmd; }
    }
}

/// <summary>
/// A region's widget on the world map: its name and state. A tap runs the action given, unless
/// the map's camera is locked.
/// </summary>
public class GUIMapRegion : MonoBehaviour
{
    public string title;

    public void OnClick(Action action)
    {
        gameObject.OnClick(action);
    }

    public void ShowState(MapRegionState state)
    {
        GetComponent<UILabel>().text = Locale.L("mainmenu.map.region", title, Locale.L("mainmenu.map.state." + state));
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// Shows the state it was in, then the new one.
    /// </summary>
    public IEnumerator SwitchStateWithAnimation(MapRegionState from, MapRegionState to)
    {
        ShowState(from);
        yield return new WaitForSeconds(0.5f);
        ShowState(to);
    }
}

/// <summary>
/// Passes a widget's touches on to the object that pans and zooms the map. The stand-in feeds
/// no multi-touch, so only the target is kept.
/// </summary>
public class UIMultiTouchDispatcher : MonoBehaviour
{
    public GameObject target;
}
