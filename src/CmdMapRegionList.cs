/*
 * Map-list command that shows a title given by the caller. It hands the caller's region list to a
 * RegionListProvider, which keeps that same list object rather than a copy.
 */
using System.Collections.Generic;
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;

public class CmdMapRegionList : GUIMapList.Cmd
{
    public List<MapRegion> regions;
    public string title;

    public CmdMapRegionList(GUIMapPanels mapPanels, List<MapRegion> regions, string title)
        :base(mapPanels)
    {
        this.regions = regions;
        this.title = title;
    }
    public override string Title
    {
        get
        {
            return title;
        }
    }

    public override IDataProvoider ToDataProvidor()
    {
        return new RegionListProvider(regions);
    }
}
