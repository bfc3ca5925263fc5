using System;
using System.Collections;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The map of one region with its dungeons: a button per dungeon, named Dungeon&lt;id&gt;, that
/// says whether it is locked, open or cleared, with the dungeon's icon, name and stars. A tap on
/// an open dungeon opens the team screen for it. After a fight the cleared dungeon shows its new
/// stars and the dungeon that opened shows as new.
/// </summary>
public class GUIRegionMap : UIElemScreen
{
    private const float DungeonSpacing = 100;

    public GameObject regionMapNormal;
    public GameObject regionMapNew;
    public GameObject regionMapStar;
    private Cmd cmd;
    private UILabel title;
    private GameObject dungeons;
    private IEnumerator news;

    public bool IsPlayingNews { get; private set; }

    public Transform TransOfDungeon(int dungeonId)
    {
        return dungeons.transform.Find("Dungeon" + dungeonId);
    }

    void Awake()
    {
        title = UiWidgets.Label(gameObject, "Title", "");
        GameObject prototypes = UiWidgets.Add(gameObject, "Prototypes");
        prototypes.SetActive(false);
        regionMapNormal = IconPrototype(prototypes, "IconNormal");
        regionMapNew = IconPrototype(prototypes, "IconNew");
        regionMapStar = IconPrototype(prototypes, "IconStar");
        dungeons = UiWidgets.Add(gameObject, "Dungeons");
    }

    private static GameObject IconPrototype(GameObject parent, string name)
    {
        GameObject go = UiWidgets.Add(parent, name);
        GUIRegionMapIcon icon = go.AddComponent<GUIRegionMapIcon>();
        icon.icon = UiWidgets.Add(go, "Icon").AddComponent<UISprite>();
        icon.background = UiWidgets.Add(go, "Frame").AddComponent<UISprite>();
        icon.title = UiWidgets.Label(go, "Title", "");
        icon.newEffect = UiWidgets.Label(go, "New", Locale.L("mainmenu.map.dungeon.new")).gameObject;
        icon.starBackgrounds = new[] { UiWidgets.Add(go, "StarBackground") };
        icon.starBackgrounds[0].SetActive(false);
        icon.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            icon.stars[i] = UiWidgets.Label(go, "Star" + (i + 1), Locale.L("mainmenu.map.dungeon.star")).gameObject;
            icon.stars[i].AddComponent<Animator>();
            UiWidgets.Add(icon.stars[i], "Sprite").AddComponent<UISprite>();
        }
        return go;
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        GUIMapCmdShowWorldDungeonDetails details = command as GUIMapCmdShowWorldDungeonDetails;
        cmd = details != null ? new Cmd(details.dungeon.Region, 0, 0, null) : (Cmd)command;
        if (cmd.region.IsWorld)
        {
            UIMapCommand.SetCurrentRegionCmd(cmd);
        }
        title.text = cmd.region.Conf.Name;
        dungeons.ClearAllChild();
        var icons = new Dictionary<int, UIRegionMapIconWraper>();
        for (int i = 0; i < cmd.region.dungeons.Count; i++)
        {
            MapDungeon dungeon = cmd.region.dungeons[i];
            GameObject slot = UiWidgets.Button(dungeons, "Dungeon" + dungeon.dungeonid, StateText(dungeon), () => OnClickDungeon(dungeon));
            slot.transform.localPosition = new Vector3(i * DungeonSpacing, 0, 0);
            var icon = new UIRegionMapIconWraper(slot.transform, this);
            icon.Conf = dungeon.Dungeon;
            icon.UpdateIcon();
            icons[dungeon.dungeonid] = icon;
        }
        news = News(cmd, icons);
        gameObject.SetActive(true);
        if (cmd.region.IsWorld)
        {
            Bean<TutorialMan>.Instance.TriggerOpenRegionMap(cmd.region);
        }
    }

    private static string StateText(MapDungeon dungeon)
    {
        DungeonMan man = Bean<DungeonMan>.Instance;
        string state = !man.IsAccessible(dungeon.Dungeon) ? "locked" : man.IsCleared(dungeon.dungeonid) ? "cleared" : "open";
        return Locale.L("mainmenu.map.dungeon." + state);
    }

    /// <summary>
    /// The fight's news, shown once: the command forgets them after.
    /// </summary>
    private static IEnumerator News(Cmd cmd, Dictionary<int, UIRegionMapIconWraper> icons)
    {
        UIRegionMapIconWraper icon;
        if (cmd.starChange != null && icons.TryGetValue(cmd.clearedDungeonId, out icon))
        {
            yield return icon.ShowClearedAnim(DataDungeonHistory.CountStars(cmd.starChange.oldStars), DataDungeonHistory.CountStars(cmd.starChange.newStars));
        }
        if (icons.TryGetValue(cmd.newDungeonId, out icon))
        {
            yield return icon.ShowNewAnim();
        }
        cmd.Clear();
    }

    private void OnClickDungeon(MapDungeon dungeon)
    {
        if (!Bean<DungeonMan>.Instance.IsAccessible(dungeon.Dungeon))
        {
            Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("mainmenu.map.dungeon.locked.tip"));
            return;
        }
        Bean<SceneMainMenu>.Instance.NavigatorAdvanceBattleTeam(dungeon);
    }

    public override IEnumerator PlayAnimation(UIElemAnimation anim)
    {
        if (anim == UIElemAnimation.ShowPushStack || anim == UIElemAnimation.ShowPopStack)
        {
            IEnumerator shown = news;
            news = null;
            if (shown != null)
            {
                IsPlayingNews = true;
                try
                {
                    yield return shown;
                }
                finally
                {
                    IsPlayingNews = false;
                }
            }
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(Cmd), typeof(GUIMapCmdShowWorldDungeonDetails) };
    }

    public override void Hide()
    {
        news = null;
        gameObject.SetActive(false);
    }

    public override object Command
    {
        get { return cmd; }
    }

    /// <summary>
    /// Opens the map of a region. After a fight it also names the dungeon just cleared, the
    /// dungeon that opened with it, and how the cleared dungeon's stars changed, for the map to
    /// show.
    /// </summary>
    public class Cmd
    {
        public readonly MapRegion region;
        /// <summary>
        /// The dungeon that has just opened, 0 for none.
        /// </summary>
        public int newDungeonId;
        /// <summary>
        /// The dungeon that has just been cleared, 0 for none.
        /// </summary>
        public int clearedDungeonId;
        /// <summary>
        /// The change of the cleared dungeon's stars, or null.
        /// </summary>
        public DungeonStarsTracker starChange;

        public Cmd(MapRegion region, int newDungeonId, int clearedDungeonId, DungeonStarsTracker starChange)
        {
            this.region = region;
            this.newDungeonId = newDungeonId;
            this.clearedDungeonId = clearedDungeonId;
            this.starChange = starChange;
        }

        /// <summary>
        /// Forgets the fight's news, so the command only opens the region.
        /// </summary>
        public void Clear()
        {
            newDungeonId = 0;
            clearedDungeonId = 0;
            starChange = null;
        }
    }
}

/// <summary>
/// One dungeon's marker on the region map.
/// </summary>
public class GUIRegionMapIcon : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject[] starBackgrounds;
    public UISprite icon;
    public UISprite background;
    public UILabel title;
    public GameObject newEffect;
}
