/*
 * Lists a region config's dungeons by index, names itself after the region and exposes the config
 * through Region. The dungeons are copied with ToList at construction, so later changes to the
 * config's collection are not reflected.
 */
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.UI;

public class DungeonListProvider : IDataProvoider
{
    private readonly List<MapDungeon> dungeons;
    private readonly string name;
    private readonly ConfRegion region;

    public DungeonListProvider(ConfRegion region)
    {
        this.region = region;
        dungeons = region.MapDungeons.ToList();
        name = region.Name;
    }

    public int Count
    {
        get { return dungeons.Count; }
    }

    public object this[int index]
    {
        get { return dungeons[index]; }
    }

    public override string ToString()
    {
        return name;
    }

    public ConfRegion Region
    {
        get { return region; }
    }
}
