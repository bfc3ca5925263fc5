namespace Dravonix
{
    /// <summary>
    /// A dungeon on the map: its region and its config.
    /// </summary>
    public class MapDungeon
    {
        public int regionid;
        public int dungeonid;

        public ConfDungeon Dungeon
        {
            get { return Config.Get<ConfDungeon>(dungeonid); }
        }

        public MapRegion Region
        {
            get { return Bean<MapMan>.Instance.GetRegion(regionid); }
        }

        /// <summary>
        /// The locale key of the dungeon's name.
        /// </summary>
        public string Name
        {
            get { return Dungeon.name; }
        }
    }

    /// <summary>
    /// What a fight in a dungeon starts with: the dungeon, the team and the helper friend.
    /// </summary>
    public class DungeonCreateParam
    {
        public MapDungeon dungeon;
        public DataRoleTeam team;
        public DataFriend partner;

        public MapDungeon Dungeon
        {
            get { return dungeon; }
        }
    }

    public class DungeonMan : Bean<DungeonMan>
    {
        public int CalculateFinalSpCost(ConfDungeon conf)
        {
            return conf.sp_cost;
        }

        public bool CanStart(MapDungeon dungeon)
        {
            return dungeon.Dungeon != null && Bean<GameData>.Instance.net.role.sp >= CalculateFinalSpCost(dungeon.Dungeon);
        }

        /// <summary>
        /// The dungeon as this client makes it when there is no server to make it.
        /// </summary>
        public DataDungeon GenerateDungeonLocalDebug(DungeonCreateParam param, ref long nextSerial)
        {
            return new DataDungeon
            {
                dungeonId = param.dungeon.dungeonid,
                regionId = param.dungeon.regionid,
                seed = Rand.RandomInt(0, int.MaxValue),
                partner = param.partner != null ? param.partner.main_card : null,
            };
        }

        public WaitResult<CommitResult> CommitLeaveDungeon(int dungeonId)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<int>(new TaskDungeonLeave(dungeonId),
                id => Bean<GameData>.Instance.net.server_in_fight_dungeon_id = 0, null);
        }

        public bool IsCleared(int dungeonId)
        {
            return Bean<GameData>.Instance.net.dungeon.IsCleared(dungeonId);
        }

        /// <summary>
        /// Whether the role may enter the dungeon: it is on the map, its region's activity is
        /// open if it is an activity's, and the dungeon before it in its order is cleared.
        /// </summary>
        public bool IsAccessible(ConfDungeon conf)
        {
            MapMan map = Bean<MapMan>.Instance;
            MapDungeon dungeon = conf != null ? map.GetMapDungeon(conf.id) : null;
            if (dungeon == null || (dungeon.Region.IsActivity && !map.IsActivityOpen(map.GetActivity(dungeon.regionid))))
            {
                return false;
            }
            MapDungeon prev = map.GetPrevDungeon(conf.id);
            return prev == null || IsCleared(prev.dungeonid);
        }

        /// <summary>
        /// Whether the role has the star of the dungeon, 0 for the first.
        /// </summary>
        public bool HasGotStar(int dungeonId, int starIndex)
        {
            return ((int)Bean<GameData>.Instance.net.dungeon.GetStars(dungeonId) & (1 << starIndex)) != 0;
        }

        /// <summary>
        /// The dungeons of the regions that are open and not cleared yet.
        /// </summary>
        public int CountOfNewActivityDungeon(System.Collections.Generic.List<MapRegion> regions)
        {
            int count = 0;
            foreach (MapRegion region in regions)
            {
                foreach (MapDungeon dungeon in region.dungeons)
                {
                    if (IsAccessible(dungeon.Dungeon) && !IsCleared(dungeon.dungeonid))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Asks the server into the dungeon with the team and the helper friend. When it accepts,
        /// the stamina is paid, the role is in the dungeon, and onStart gets the dungeon made.
        /// </summary>
        public WaitResult<CommitResult> CommitStartDungeon(DungeonCreateParam param, System.Action<TaskDungeonStart.Result> onStart)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskDungeonStart.Result>(new TaskDungeonStart(param),
                r =>
                {
                    DataNet net = Bean<GameData>.Instance.net;
                    net.role.sp = r.sp_now;
                    net.role.last_sp_update = r.last_sp_update;
                    net.server_in_fight_dungeon_id = r.dungeon.dungeonId;
                    if (r.team != null)
                    {
                        net.team = r.team;
                    }
                    Bean<GameData>.Instance.localchange.team = null;
                    if (onStart != null)
                    {
                        onStart(r);
                    }
                }, null);
        }

        /// <summary>
        /// Tells the server how the fight ended. When it accepts, the role is out of the dungeon,
        /// and a win's stars, money and items are the role's.
        /// </summary>
        public WaitResult<CommitResult> CommitFinishDungeon(int dungeonId, int fightId, bool win, bool isDebug, DataFightLog log, DataFightResult result)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskDungeonFinish.Result>(new TaskDungeonFinish(dungeonId, fightId, win, isDebug, log, result),
                r =>
                {
                    DataNet net = Bean<GameData>.Instance.net;
                    net.server_in_fight_dungeon_id = 0;
                    net.role.money = r.money;
                    foreach (DataItem item in r.items)
                    {
                        CardMan.AddItem(item.id, item.count);
                    }
                    if (win)
                    {
                        net.dungeon.SetCleared(dungeonId, r.status);
                    }
                }, null);
        }

        /// <summary>
        /// Asks the server to sweep the cleared dungeon. When it accepts, the stamina is paid and
        /// the drops of the dungeon's battles are the role's; onDone gets the swept dungeon.
        /// </summary>
        public WaitResult<CommitResult> CommitWipeOutDungeon(MapDungeon dungeon, System.Action<TaskDungeonWipeOut.Result> onDone)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskDungeonWipeOut.Result>(new TaskDungeonWipeOut(dungeon.dungeonid, dungeon.regionid),
                r =>
                {
                    DataNet net = Bean<GameData>.Instance.net;
                    net.role.sp = r.sp_now;
                    net.role.last_sp_update = r.last_sp_update;
                    // The offline answer has no dungeon.
                    for (int i = 0; r.dungeon != null && i < r.dungeon.battles.Count; i++)
                    {
                        r.dungeon.battles[i].drops.ForEach(d => CardMan.AddItem(d.itemid, d.count));
                    }
                    onDone(r);
                }, null);
        }
    }

    public class RoleMan : Bean<RoleMan>
    {
        /// <summary>
        /// Takes the server's cash balance.
        /// </summary>
        public void SetCash(int cash)
        {
            Bean<GameData>.Instance.net.role.cash = cash;
        }

        /// <summary>
        /// The cash that the next purchase of friend slots costs.
        /// </summary>
        public int NextExtendFriendSizeCash()
        {
            ConfShopConst shop = Config.shopconst;
            int bought = shop.extend_friend_slot_size_number > 0 ? Bean<GameData>.Instance.net.role.friend_max_by_cash / shop.extend_friend_slot_size_number : 0;
            return shop.extend_friend_slot_size_cost[System.Math.Min(bought, shop.extend_friend_slot_size_cost.Length - 1)];
        }
    }
}
