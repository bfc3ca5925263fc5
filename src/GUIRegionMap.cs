using Dravonix;

/// <summary>
/// The map of one region with its dungeons.
/// </summary>
public class GUIRegionMap
{
    /// <summary>
    /// Opens the map of a region. After a fight it also names the dungeon just cleared, the
    /// dungeon that opened with it, and how the cleared dungeon's stars changed, for the map to
    /// show.
    /// </summary>
    public class Cmd
    {
        public readonly MapRegion region;
        /// <summary>
        /// The dungeon that has just opened, 0 for none.
        /// </summary>
        public int newDungeonId;
        /// <summary>
        /// The dungeon that has just been cleared, 0 for none.
        /// </summary>
        public int clearedDungeonId;
        /// <summary>
        /// The change of the cleared dungeon's stars, or null.
        /// </summary>
        public DungeonStarsTracker starChange;

        public Cmd(MapRegion region, int newDungeonId, int clearedDungeonId, DungeonStarsTracker starChange)
        {
            this.region = region;
            this.newDungeonId = newDungeonId;
            this.clearedDungeonId = clearedDungeonId;
            this.starChange = starChange;
        }

        /// <summary>
        /// Forgets the fight's news, so the command only opens the region.
        /// </summary>
        public void Clear()
        {
            newDungeonId = 0;
            clearedDungeonId = 0;
            starChange = null;
        }
    }
}
