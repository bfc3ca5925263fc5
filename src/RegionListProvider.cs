/*
 * Presents a region list by index. It keeps the caller's list object, so changes to that list show
 * up in Count and the indexer. Its name is the list's ToString result.
 */
using System.Collections.Generic;
using Dravonix;
using Dravonix.UI;

public class RegionListProvider : IDataProvoider
{
    private readonly List<MapRegion> regions;
    private readonly string name;

    public RegionListProvider(List<MapRegion> regions)
    {
        this.regions = regions;
        name = regions.ToString();
    }

    public int Count
    {
        get { return regions.Count; }
    }

    public object this[int index]
    {
        get { return regions[index]; }
    }

    public override string ToString()
    {
        return name;
    }
}
