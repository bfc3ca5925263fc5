/*
 * Command objects that carry map events, such as a region unlock or a dungeon's details, to the
 * map screens. A helper picks the world or activity details command for a dungeon, and a static
 * holder keeps the current region map command.
 */
using UnityEngine;
using Dravonix;

namespace Dravonix.Unity
{
	public class GUIMapCmdAfterCreateRole
	{

	}


	public class GUIMapCmdUnlockRegion
	{
        public readonly MapRegion prev;
		public readonly MapRegion income;
        public readonly int clearedDungeon;
		
        public GUIMapCmdUnlockRegion(MapRegion prev, MapRegion income, int clearedDungeon)
		{
			this.income = income;
            this.prev = prev;
            this.clearedDungeon = clearedDungeon;
		}
	}

	public class GUIMapCmdShowWorldDungeonDetails
	{
		public readonly MapDungeon dungeon;

		public GUIMapCmdShowWorldDungeonDetails(MapDungeon dungeon)
		{
			this.dungeon = dungeon;
		}
	}

	public class GUIMapCmdShowActivityDungeonDetails
	{
		public readonly MapDungeon dungeon;

		public GUIMapCmdShowActivityDungeonDetails(MapDungeon dungeon)
		{
			this.dungeon = dungeon;
		}
	}

	public class GUIMapCmdShowActivityDungeonList
	{
		public readonly MapRegion region;
		public readonly MapDungeon dungeon;

		public GUIMapCmdShowActivityDungeonList(MapRegion region, MapDungeon dungeon)
		{
			this.region = region;
			this.dungeon = dungeon;
		}

		/// <summary>
		/// Looks the dungeon up by id through MapMan; the region is stored as given.
		/// </summary>
		public GUIMapCmdShowActivityDungeonList(MapRegion region, int dungeonId)
		{
			var dungeon = Bean<MapMan>.Instance.GetMapDungeon(dungeonId);

			this.region = region;
			this.dungeon = dungeon;
		}
	}

	public class GUIMapCmdShowActivityRegions
	{
		public readonly int activityMapIndex;

		public GUIMapCmdShowActivityRegions(int index)
		{
			activityMapIndex = index;
		}
	}

	public static class GUIMapCmdCreator
	{
		/// <summary>
		/// Returns object because the two command types share no base type; the dungeon's region
		/// decides which one is built.
		/// </summary>
		public static object CreateMapCmdShowDungeonDetails(MapDungeon dungeon)
		{
			if (dungeon.Region.IsActivity)
			{
				return new GUIMapCmdShowActivityDungeonDetails(dungeon);
			}
			else
			{
				return new GUIMapCmdShowWorldDungeonDetails(dungeon);
			}
		}
	}

    public class UIMapCommand
    {

        /// <summary>
        /// Shared by all callers; GetCurrentRegionCmd hands out this same instance.
        /// </summary>
        private static GUIRegionMap.Cmd lastRegionCmd = null;

        /// <summary>
        /// 获得当前的地图命令
        /// </summary>
        /// <returns></returns>
        public static GUIRegionMap.Cmd GetCurrentRegionCmd()
        {
            // The first call, or a call after SetCurrentRegionCmd(null), builds a command for
            // MapMan's current world region with arguments 0, 0 and null. Otherwise the stored
            // command is cleared and returned, so every caller shares one object.
            if (lastRegionCmd == null)
            {
                //为null重新获得Region
                lastRegionCmd = new GUIRegionMap.Cmd(Bean<MapMan>.Instance.GetCurrentWorldRegion(), 0, 0, null);
            }
            else
            {
                lastRegionCmd.Clear();
            }
            return lastRegionCmd;
        }

        /// <summary>
        /// 设置当前的地图命令
        /// </summary>
        public static void SetCurrentRegionCmd(GUIRegionMap.Cmd cmd)
        {
            lastRegionCmd = cmd;
        }
    }
}
