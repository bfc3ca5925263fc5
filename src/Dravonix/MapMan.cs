using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// A region of the map and its dungeons, in the order they open.
    /// </summary>
    public class MapRegion
    {
        public readonly int regionid;
        public readonly List<MapDungeon> dungeons = new List<MapDungeon>();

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
        private Dictionary<int, ConfRegion> builtFrom;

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
            List<int> ids = new List<int>(Config.regions.Keys);
            ids.Sort();
            foreach (int id in ids)
            {
                ConfRegion conf = Config.regions[id];
                MapRegion region = new MapRegion(id);
                regions.Add(id, region);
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
}
