using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The world map: a widget per world region, named Region&lt;id&gt;, with the region's state; a
/// tap opens the region's map. The role's figure stands at the current region and walks to a
/// region just unlocked. An Activity button opens the activity map while an activity is open.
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
    private GUIMapArea area;
    private MapAvatar avatar;
    private GUIMapRegionCreator creator;
    private GUIMapRegionFlagCreator flagCreator;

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
        BuildArea(map.WorldArea);
        foreach (MapRegion region in map.WorldArea.regions)
        {
            UpdateRegion(area.uiRegions[region.regionIndex], region);
        }
        activity.SetActive(Enumerable.Range(0, 4).Any(i => map.GetActiveActivityRegions(i).Count > 0));

        MapRegion current = map.GetCurrentWorldRegion();
        GUIMapCmdUnlockRegion unlock = command as GUIMapCmdUnlockRegion;
        notice.text = "";
        if (current != null)
        {
            avatar.SetPos(RegionPosition(unlock != null && unlock.prev != null ? unlock.prev : current));
        }
        if (unlock != null && unlock.income != null)
        {
            notice.text = Locale.L("mainmenu.map.region.unlock", unlock.income.Conf.Name);
            avatar.MoveTo(RegionPosition(unlock.income));
        }
        else if (command is GUIMapCmdAfterCreateRole)
        {
            notice.text = Locale.L("mainmenu.map.welcome", Bean<GameData>.Instance.net.role.rolename);
        }
        // Whatever came with the command is shown once; coming back shows the plain map.
        cmd = command as Cmd ?? new Cmd();
    }

    /// <summary>
    /// A slot per world region, in one area.
    /// </summary>
    private void BuildArea(MapArea mapArea)
    {
        if (area != null && area.regions.Length == mapArea.regions.Count)
        {
            return;
        }
        world.ClearAllChild();
        area = area ?? world.AddComponent<GUIMapArea>();
        area.mapArea = mapArea;
        area.regions = new GameObject[mapArea.regions.Count];
        for (int i = 0; i < area.regions.Length; i++)
        {
            area.regions[i] = UiWidgets.Add(world, "Slot" + mapArea.regions[i].regionid);
            area.regions[i].transform.localPosition = new Vector3(i * RegionSpacing, 0, 0);
        }
        area.Init(creator, flagCreator);
        GameObject figure = UiWidgets.Label(world, "Avatar", Locale.L("mainmenu.map.avatar")).gameObject;
        avatar = new MapAvatar(figure);
    }

    public Transform TransOfRegion(MapRegion region)
    {
        return area.GetRegionTransfrom(region);
    }

    private Vector3 RegionPosition(MapRegion region)
    {
        return area.GetRegionTransfrom(region).position;
    }

    private void UpdateRegion(UIMapRegion uiRegion, MapRegion region)
    {
        uiRegion.SetUI(region.Conf.type);
        GUIMapRegion widget = area.GetRegionTransfrom(region).gameObject.GetComponentInChildren<GUIMapRegion>();
        widget.name = "Region" + region.regionid;
        widget.title = region.Conf.Name;
        uiRegion.SetState(Bean<MapMan>.Instance.GetRegionState(region.regionid));
        uiRegion.SetUIFlag(MapReginFlag.MAP_REGION_FLAG_NONE);
        uiRegion.OnClick = () => OnClickRegion(region);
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
/// A region's widget on the world map: its name and state. A tap runs the action given.
/// </summary>
public class GUIMapRegion : MonoBehaviour
{
    public string title;

    public void OnClick(Action action)
    {
        UIEventListener.Get(gameObject).onClick = go => action();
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
