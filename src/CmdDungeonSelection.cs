/*
 * Drives a two-level text menu for picking a dungeon. The root lists the test regions from MapMan,
 * and choosing a region opens a submenu of its dungeons. Choosing a dungeon advances the main menu
 * to battle team setup. Titles are the localized region or dungeon names.
 */
using System.Collections;
using Dravonix;
using Dravonix.Unity;

public class CmdDungeonSelection : CmdTextMenu
{
    public CmdDungeonSelection()
        : base(GetMapRegions())
    {
    }

    private static IEnumerable GetMapRegions()
    {
        return new Submenu(Bean<MapMan>.Instance.GetTestRegions(), Dravonix.Locale.L("mainmenu.dungeonlist.title"));
    }

    protected override IEnumerable GetSubMenu(object obj)
    {
        // Only regions expand; any other item, including a dungeon, has no submenu.
        if (obj is ConfRegion)
            return new Submenu((obj as ConfRegion).MapDungeons, Dravonix.Locale.L((obj as ConfRegion).name));
        return null;
    }

    protected override string GetTitle(object obj)
    {
        if (obj is ConfRegion)
        {
            return Dravonix.Locale.L((obj as ConfRegion).name);
        }
        if (obj is MapDungeon)
        {
            return Dravonix.Locale.L((obj as MapDungeon).Name);
        }
        return null;
    }

    protected override void OnSelectItem(object item)
    {
        if (item is MapDungeon)
        {
            Bean<SceneMainMenu>.Instance.NavigatorAdvanceBattleTeam(item as MapDungeon);
        }
    }

    /// <summary>
    /// The command carries no state, so any two instances of exactly this type compare equal and
    /// share a hash taken from the type.
    /// </summary>
    protected bool Equals(CmdDungeonSelection other)
    {
        return true;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((CmdDungeonSelection)obj);
    }

    public override int GetHashCode()
    {
        return GetType().GetHashCode().GetHashCode();
    }
}
