using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// The player's side in a fight.
    /// </summary>
    public class DataFightPlayer
    {
        /// <summary>
        /// The team's cards by slot; an empty slot is null.
        /// </summary>
        public List<DataFightCard> cardList = new List<DataFightCard>();
    }

    /// <summary>
    /// A team card in a fight.
    /// </summary>
    public class DataFightCard
    {
        public CellType type;
        public long atk;

        public CellType Type
        {
            get { return type; }
        }

        public long Atk
        {
            get { return atk; }
        }
    }

    /// <summary>
    /// One player action of a fight, as the fight log keeps it.
    /// </summary>
    public class DataFightLogItem
    {
    }

    public class DataFightLogActionCastSkill : DataFightLogItem
    {
        public int cardIndex;
        public DataCellPos skillPos;
    }

    public enum MonsterPropertyChangeType
    {
        MONSTER_PROP_ATK_PERCENTAGE,
        MONSTER_PROP_DEF_PERCENTAGE,
        MONSTER_PROP_DEF_CONST,
        MONSTER_PROP_DMG_PERCENTAGE_RED,
        MONSTER_PROP_DMG_PERCENTAGE_GREEN,
        MONSTER_PROP_DMG_PERCENTAGE_BLUE,
        MONSTER_PROP_DMG_PERCENTAGE_YELLOW,
        MONSTER_PROP_DMG_PERCENTAGE_PURPLE,
    }
}
