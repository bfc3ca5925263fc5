/*
 * Map-list command for one region. The title is the region's localized config name. A world region
 * lists its dungeons straight from its config; any other region lists the activity that MapMan
 * returns for its region id.
 */
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;

public class CmdMapDungeonList : GUIMapList.Cmd
{
    public MapRegion region;

    public CmdMapDungeonList(GUIMapPanels mapPanels, MapRegion region)
        : base(mapPanels)
    {
        this.region = region;
    }

    public override string Title
    {
        get { return region != null ? Dravonix.Locale.L(region.Conf.name) : null; }
    }

    public override IDataProvoider ToDataProvidor()
    {
        // A null region yields no title and no provider.
        if (region == null)
        {
            return null;
        }

        if (region.IsWorld)
            return new DungeonListProvider(region.Conf);
        return new ActivityDungeonListProvider(Bean<MapMan>.Instance.GetActivity(region.regionid));
    }
}
