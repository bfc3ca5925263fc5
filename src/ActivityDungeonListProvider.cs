/*
 * Exposes the dungeons of an activity's region as an indexed list named after that region. The
 * constructor resolves the activity's region_id to its region config once, and the list is filled
 * from it.
 */
using System.Collections.Generic;
using Dravonix;
using Dravonix.UI;

public class ActivityDungeonListProvider : IDataProvoider
{
    private readonly string name;
    private readonly List<MapDungeon> dungeons = new List<MapDungeon>();
    public ActivityDungeonListProvider(ConfActivityDungeon ad)
    {
        Global.Assert(ad != null);

        var conf = Config.Get<ConfRegion>(ad.region_id);
        Global.Assert(conf != null);
        name = conf.Name;
        // The dungeons go into a private list, so later changes to the config's collection are not
        // seen here.
        foreach (var d in conf.MapDungeons)
        {
            dungeons.Add(d);
        }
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
}
