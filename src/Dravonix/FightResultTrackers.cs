using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// The role's level and exp when made, and again at StopTrack.
    /// </summary>
    public class LevelUpTracker
    {
        public readonly int oldLevel;
        public readonly int oldExp;
        public int newLevel;
        public int newExp;

        public LevelUpTracker()
        {
            DataRoleSystem role = Bean<GameData>.Instance.net.role;
            oldLevel = newLevel = role.level;
            oldExp = newExp = role.exp;
        }

        public void StopTrack()
        {
            DataRoleSystem role = Bean<GameData>.Instance.net.role;
            newLevel = role.level;
            newExp = role.exp;
        }

        public bool IsLevelUp
        {
            get { return newLevel > oldLevel; }
        }
    }

    /// <summary>
    /// The cards the role got between its making and StopTrack.
    /// </summary>
    public class CardPackTracker
    {
        private readonly HashSet<long> oldSerials;
        public readonly List<DataCard> newCards = new List<DataCard>();

        public CardPackTracker()
        {
            oldSerials = new HashSet<long>(Bean<GameData>.Instance.net.card.cards.Keys);
        }

        public void StopTrack()
        {
            newCards.Clear();
            foreach (DataCard card in Bean<GameData>.Instance.net.card.Cards)
            {
                if (!oldSerials.Contains(card.serial))
                {
                    newCards.Add(card);
                }
            }
        }
    }

    /// <summary>
    /// A dungeon's stars when made, and again at StopTrack.
    /// </summary>
    public class DungeonStarsTracker
    {
        public readonly int dungeonId;
        public readonly DungeonStatus oldStars;
        public DungeonStatus newStars;

        public DungeonStarsTracker(int dungeonId)
        {
            this.dungeonId = dungeonId;
            oldStars = newStars = Bean<GameData>.Instance.net.dungeon.GetStars(dungeonId);
        }

        public void StopTrack()
        {
            newStars = Bean<GameData>.Instance.net.dungeon.GetStars(dungeonId);
        }

        /// <summary>
        /// The stars got in between.
        /// </summary>
        public DungeonStatus GotStars
        {
            get { return newStars & ~oldStars; }
        }
    }
}
