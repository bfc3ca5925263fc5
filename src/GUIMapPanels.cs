using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The panels over a map, one shown at a time: lists of regions and of dungeons, and a dungeon's
/// details. A region in a list opens its dungeons, an open dungeon its details (a world dungeon's
/// on its region's map), and Go in the details the team screen.
/// </summary>
public class GUIMapPanels : MonoBehaviour
{
    private const float PanelAnimationTime = 0.2f;

    private readonly List<GameObject> panels = new List<GameObject>();
    private readonly List<Action> listeners = new List<Action>();

    /// <summary>
    /// The panel shown, or null.
    /// </summary>
    public GameObject Top
    {
        get { return panels.Count > 0 ? panels[panels.Count - 1] : null; }
    }

    public void AddContentChangeListener(Action action)
    {
        listeners.Add(action);
    }

    public void RemoveContentChangeListener(Action action)
    {
        listeners.Remove(action);
    }

    public void ClearImmediate()
    {
        while (panels.Count > 0)
        {
            RemoveTop();
        }
        NotifyContentChange();
    }

    public IEnumerator ShowMapRegionList(List<MapRegion> regions, string title)
    {
        yield return Push(MapList("RegionList", new CmdMapRegionList(this, regions, title)), true);
    }

    public IEnumerator ShowMapDungeonList(MapRegion region, bool animate)
    {
        yield return Push(MapList("DungeonList", new CmdMapDungeonList(this, region)), animate);
    }

    public IEnumerator ShowDungeonDetails(MapDungeon dungeon, bool animate)
    {
        GameObject panel = UiWidgets.Add(gameObject, "DungeonDetails");
        ConfDungeon conf = dungeon.Dungeon;
        UiWidgets.Label(panel, "Title", conf.Name);
        UiWidgets.Label(panel, "Cost", Locale.L("mainmenu.dungeon.cost", conf.sp_cost));
        UiWidgets.Label(panel, "Stars", Locale.L("mainmenu.dungeon.stars", Enumerable.Range(0, 3).Count(i => Bean<DungeonMan>.Instance.HasGotStar(conf.id, i))));
        UiWidgets.Button(panel, "Go", Locale.L("mainmenu.dungeon.go"), () => Bean<SceneMainMenu>.Instance.NavigatorAdvanceBattleTeam(dungeon));
        yield return Push(panel, animate);
    }

    /// <summary>
    /// Takes the panel shown away; the one below it shows again.
    /// </summary>
    public IEnumerator PopAndReturn()
    {
        if (panels.Count > 0)
        {
            RemoveTop();
            NotifyContentChange();
        }
        yield return new WaitForSeconds(PanelAnimationTime);
    }

    private GameObject MapList(string name, GUIMapList.Cmd cmd)
    {
        GameObject panel = UiWidgets.Add(gameObject, name);
        panel.AddComponent<GUIMapList>().Show(cmd);
        return panel;
    }

    private IEnumerator Push(GameObject panel, bool animate)
    {
        if (Top != null)
        {
            Top.SetActive(false);
        }
        panels.Add(panel);
        NotifyContentChange();
        if (animate)
        {
            yield return new WaitForSeconds(PanelAnimationTime);
        }
    }

    private void RemoveTop()
    {
        GameObject top = Top;
        panels.RemoveAt(panels.Count - 1);
        top.SetActive(false);
        Destroy(top);
        if (Top != null)
        {
            Top.SetActive(true);
        }
    }

    private void NotifyContentChange()
    {
        foreach (Action action in listeners.ToArray())
        {
            action();
        }
    }
}

/// <summary>
/// A list panel of regions (Region&lt;id&gt;) or dungeons (Dungeon&lt;id&gt;) under a title.
/// </summary>
public class GUIMapList : MonoBehaviour
{
    /// <summary>
    /// What a list panel shows: its title and its rows.
    /// </summary>
    public abstract class Cmd
    {
        public readonly GUIMapPanels mapPanels;

        protected Cmd(GUIMapPanels mapPanels)
        {
            this.mapPanels = mapPanels;
        }

        public abstract string Title { get; }

        public abstract IDataProvoider ToDataProvidor();
    }

    public void Show(Cmd cmd)
    {
        UiWidgets.Label(gameObject, "Title", cmd.Title);
        IDataProvoider rows = cmd.ToDataProvidor();
        for (int i = 0; rows != null && i < rows.Count; i++)
        {
            MapRegion region = rows[i] as MapRegion;
            MapDungeon dungeon = rows[i] as MapDungeon;
            if (region != null)
            {
                UiWidgets.Button(gameObject, "Region" + region.regionid, region.Conf.Name, () => Co.Start(cmd.mapPanels.ShowMapDungeonList(region, true)));
            }
            else if (dungeon != null)
            {
                bool open = Bean<DungeonMan>.Instance.IsAccessible(dungeon.Dungeon);
                UiWidgets.Button(gameObject, "Dungeon" + dungeon.dungeonid, dungeon.Dungeon.Name + (open ? "" : " " + Locale.L("mainmenu.map.dungeon.locked")), () =>
                {
                    if (open)
                    {
                        Bean<SceneMainMenu>.Instance.NavigatorAdvanceDungeonDetails(dungeon);
                    }
                    else
                    {
                        Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.map.dungeon.locked.tip"));
                    }
                });
            }
        }
    }
}

/// <summary>
/// The count of new things on a building; hidden at 0.
/// </summary>
public class GUINewIndicator : MonoBehaviour
{
    public void SetNum(int num)
    {
        GetComponent<UILabel>().text = Locale.L("mainmenu.new.count", num);
        gameObject.SetActive(num > 0);
    }
}
