using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// A region of the map and its dungeons, in the order they open.
    /// </summary>
    public class MapRegion
    {
        public readonly int regionid;
        public readonly List<MapDungeon> dungeons = new List<MapDungeon>();
        /// <summary>
        /// The area that holds the region, and the region's place in it.
        /// </summary>
        public MapArea area;
        public int regionIndex;

        public MapRegion(int regionid)
        {
            this.regionid = regionid;
        }

        public ConfRegion Conf
        {
            get { return Config.Get<ConfRegion>(regionid); }
        }

        public bool IsActivity
        {
            get { return Conf.type == RegionType.REGION_ACTIVITY; }
        }

        public bool IsWorld
        {
            get { return Conf.type == RegionType.REGION_WORLD_MAP; }
        }
    }

    /// <summary>
    /// A part of the map and its regions in the order of their ids: the world has its areas
    /// (ConfRegion.area), the activities are one more.
    /// </summary>
    public class MapArea
    {
        public readonly int areaIndex;
        public readonly RegionType type;
        public readonly List<MapRegion> regions = new List<MapRegion>();

        public MapArea(int areaIndex, RegionType type)
        {
            this.areaIndex = areaIndex;
            this.type = type;
        }

        public bool IsWorld
        {
            get { return type == RegionType.REGION_WORLD_MAP; }
        }

        public bool IsActivity
        {
            get { return type == RegionType.REGION_ACTIVITY; }
        }
    }

    /// <summary>
    /// Whether a region can be entered (its first dungeon is open) and whether all its dungeons
    /// are cleared.
    /// </summary>
    public enum MapRegionState
    {
        MAP_REGION_STATE_LOCK,
        MAP_REGION_STATE_INPROGRESS,
        MAP_REGION_STATE_CLEARED,
    }

    /// <summary>
    /// A mark on a region of the map.
    /// </summary>
    public enum MapReginFlag
    {
        MAP_REGION_FLAG_NONE,
        MAP_REGION_FLAG_ACTIVITY_SHOW,
    }

    /// <summary>
    /// The map as the config lays it out: the regions with their dungeons. The world regions, in
    /// the order of their ids, open one after another, and in each its dungeons in their order;
    /// an activity region's dungeons open in their order within it. A dungeon that no region
    /// names is not on the map.
    /// </summary>
    public class MapMan : Bean<MapMan>
    {
        private readonly Dictionary<int, MapRegion> regions = new Dictionary<int, MapRegion>();
        private readonly Dictionary<int, MapDungeon> dungeons = new Dictionary<int, MapDungeon>();
        private readonly List<MapDungeon> worldDungeons = new List<MapDungeon>();
        private readonly List<MapArea> worldAreas = new List<MapArea>();
        private Dictionary<int, ConfRegion> builtFrom;
        private MapArea activityArea;

        /// <summary>
        /// Builds the map again whenever the config has been loaded again.
        /// </summary>
        private void Build()
        {
            if (builtFrom == Config.regions)
            {
                return;
            }
            builtFrom = Config.regions;
            regions.Clear();
            dungeons.Clear();
            worldDungeons.Clear();
            worldAreas.Clear();
            activityArea = new MapArea(0, RegionType.REGION_ACTIVITY);
            List<int> ids = new List<int>(Config.regions.Keys);
            ids.Sort();
            foreach (int id in ids)
            {
                ConfRegion conf = Config.regions[id];
                MapRegion region = new MapRegion(id);
                regions.Add(id, region);
                while (conf.type == RegionType.REGION_WORLD_MAP && worldAreas.Count <= conf.area)
                {
                    worldAreas.Add(new MapArea(worldAreas.Count, RegionType.REGION_WORLD_MAP));
                }
                region.area = conf.type == RegionType.REGION_WORLD_MAP ? worldAreas[conf.area] : activityArea;
                region.regionIndex = region.area.regions.Count;
                region.area.regions.Add(region);
                foreach (int dungeonId in conf.dungeon_ids)
                {
                    if (dungeons.ContainsKey(dungeonId) || Config.Get<ConfDungeon>(dungeonId, false) == null)
                    {
                        LogMan.Warning("MapMan: region {0} names dungeon {1}, which is missing or in another region", id, dungeonId);
                        continue;
                    }
                    MapDungeon dungeon = new MapDungeon { regionid = id, dungeonid = dungeonId };
                    dungeons.Add(dungeonId, dungeon);
                    region.dungeons.Add(dungeon);
                    if (conf.type == RegionType.REGION_WORLD_MAP)
                    {
                        worldDungeons.Add(dungeon);
                    }
                }
            }
        }

        /// <summary>
        /// The region, or null.
        /// </summary>
        public MapRegion GetRegion(int regionId)
        {
            Build();
            MapRegion region;
            return regions.TryGetValue(regionId, out region) ? region : null;
        }

        /// <summary>
        /// The dungeon on the map, or null.
        /// </summary>
        public MapDungeon GetMapDungeon(int dungeonId)
        {
            Build();
            MapDungeon dungeon;
            return dungeons.TryGetValue(dungeonId, out dungeon) ? dungeon : null;
        }

        /// <summary>
        /// The region that holds the dungeon, or null.
        /// </summary>
        public MapRegion GetRegionByDungeon(int dungeonId)
        {
            MapDungeon dungeon = GetMapDungeon(dungeonId);
            return dungeon != null ? dungeon.Region : null;
        }

        /// <summary>
        /// The dungeon that opens after this one, or null if it is the last.
        /// </summary>
        public MapDungeon GetNextDungeon(int dungeonId)
        {
            MapDungeon dungeon = GetMapDungeon(dungeonId);
            if (dungeon == null)
            {
                return null;
            }
            List<MapDungeon> order = dungeon.Region.IsActivity ? dungeon.Region.dungeons : worldDungeons;
            int index = order.IndexOf(dungeon);
            return index + 1 < order.Count ? order[index + 1] : null;
        }

        /// <summary>
        /// The dungeon that opens before this one, or null if it is the first.
        /// </summary>
        public MapDungeon GetPrevDungeon(int dungeonId)
        {
            MapDungeon dungeon = GetMapDungeon(dungeonId);
            if (dungeon == null)
            {
                return null;
            }
            List<MapDungeon> order = dungeon.Region.IsActivity ? dungeon.Region.dungeons : worldDungeons;
            int index = order.IndexOf(dungeon);
            return index > 0 ? order[index - 1] : null;
        }

        /// <summary>
        /// The world's areas, by their index.
        /// </summary>
        public List<MapArea> WorldAreas
        {
            get
            {
                Build();
                return worldAreas;
            }
        }

        /// <summary>
        /// The regions of the dungeon test menu: every region, in the order of their ids.
        /// </summary>
        public IEnumerable GetTestRegions()
        {
            Build();
            return regions.Keys.OrderBy(id => id).Select(id => regions[id].Conf).ToList();
        }

        /// <summary>
        /// The activity that opens the region, or null.
        /// </summary>
        public ConfActivityDungeon GetActivity(int regionId)
        {
            return Config.activitydungeons.Values.OrderBy(a => a.id).FirstOrDefault(a => a.region_id == regionId);
        }

        /// <summary>
        /// Whether the activity is open now, by server time.
        /// </summary>
        public bool IsActivityOpen(ConfActivity activity)
        {
            long now = Bean<TimeMan>.Instance.CurTime();
            return activity != null && (activity.begin_time == 0 || now >= activity.begin_time) && (activity.end_time == 0 || now < activity.end_time);
        }

        /// <summary>
        /// The regions that the open activities of a building of the activity map open, in the
        /// order of the activities.
        /// </summary>
        public List<MapRegion> GetActiveActivityRegions(int building)
        {
            var list = new List<MapRegion>();
            foreach (ConfActivityDungeon activity in Config.activitydungeons.Values.OrderBy(a => a.id))
            {
                MapRegion region = GetRegion(activity.region_id);
                if (activity.building == building && IsActivityOpen(activity) && region != null && !list.Contains(region))
                {
                    list.Add(region);
                }
            }
            return list;
        }

        public MapRegionState GetRegionState(int regionId)
        {
            MapRegion region = GetRegion(regionId);
            DungeonMan dungeonMan = Bean<DungeonMan>.Instance;
            if (region == null || region.dungeons.Count == 0 || !dungeonMan.IsAccessible(region.dungeons[0].Dungeon))
            {
                return MapRegionState.MAP_REGION_STATE_LOCK;
            }
            return region.dungeons.All(d => dungeonMan.IsCleared(d.dungeonid)) ? MapRegionState.MAP_REGION_STATE_CLEARED : MapRegionState.MAP_REGION_STATE_INPROGRESS;
        }

        /// <summary>
        /// The world dungeon the role is at: the first not cleared, or the last if all are;
        /// null if the world has none.
        /// </summary>
        public MapDungeon GetCurrentWorldDungeon()
        {
            Build();
            foreach (MapDungeon dungeon in worldDungeons)
            {
                if (!Bean<DungeonMan>.Instance.IsCleared(dungeon.dungeonid))
                {
                    return dungeon;
                }
            }
            return worldDungeons.Count > 0 ? worldDungeons[worldDungeons.Count - 1] : null;
        }

        /// <summary>
        /// The region of the world dungeon the role is at, or null.
        /// </summary>
        public MapRegion GetCurrentWorldRegion()
        {
            MapDungeon dungeon = GetCurrentWorldDungeon();
            return dungeon != null ? dungeon.Region : null;
        }
    }

    public class ActivityMan : Bean<ActivityMan>
    {
        /// <summary>
        /// The activity flag on the region of an activity that is open now, else none.
        /// </summary>
        public MapReginFlag GetRegionUIFlag(int regionId)
        {
            MapMan map = Bean<MapMan>.Instance;
            return Config.activitydungeons.Values.Any(a => a.region_id == regionId && map.IsActivityOpen(a))
                ? MapReginFlag.MAP_REGION_FLAG_ACTIVITY_SHOW : MapReginFlag.MAP_REGION_FLAG_NONE;
        }
    }
}
