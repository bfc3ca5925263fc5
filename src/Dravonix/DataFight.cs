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
        public long hp;
        public long hpMax;
        /// <summary>
        /// The buffs on the player's side.
        /// </summary>
        public List<DataBuff> buffList = new List<DataBuff>();

        /// <summary>
        /// The card in the slot; null for an empty slot or one past the team.
        /// </summary>
        public DataFightCard GetCard(int index)
        {
            return index >= 0 && index < cardList.Count ? cardList[index] : null;
        }
    }

    /// <summary>
    /// A team card in a fight.
    /// </summary>
    public class DataFightCard
    {
        public int id;
        public CellType type;
        public long atk;
        public long hp;
        public long heal;
        /// <summary>
        /// Moves until the skill is ready again; 0 when it is ready.
        /// </summary>
        public int cd;
        public int castCount;

        public CellType Type
        {
            get { return type; }
        }

        public long Atk
        {
            get { return atk; }
        }

        public long Heal
        {
            get { return heal; }
        }

        public ConfCard Conf
        {
            get { return Config.Get<ConfCard>(id, false); }
        }

        public ConfCardSkill CardSkill
        {
            get { return Conf != null && Conf.skill != 0 ? Config.Get<ConfCardSkill>(Conf.skill, false) : null; }
        }

        /// <summary>
        /// The effect of the card's skill, the one that a cast casts.
        /// </summary>
        public ConfSkillEffect SkillEffect
        {
            get { return CardSkill != null ? CardSkill.SkillEffect : null; }
        }

        public bool IsCardSkillReady()
        {
            return CardSkill != null && cd <= 0;
        }

        /// <summary>
        /// A skill with no count may be cast any number of times.
        /// </summary>
        public bool SkillHasCountLeft()
        {
            return CardSkill != null && (CardSkill.count <= 0 || castCount < CardSkill.count);
        }

        /// <summary>
        /// Whether a cast now would do anything. The cast is prepared with a random of its own, so
        /// asking does not move the fight's random on.
        /// </summary>
        public bool SkillHasAnyEffect(DataFightPlayer player, DataBoard board, DataDungeonState state)
        {
            if (SkillEffect == null)
            {
                return false;
            }
            IEffectCastResult result = SkillEffect.Cast(this, DataCellPos.Invalid);
            result.Prepare(new RandomGenerator(new GLibcRandomGen()), board, player, state, default(DataCell));
            return result.HasEffect;
        }

        public void BeginNormalCd()
        {
            cd = CardSkill.cd;
        }
    }

    /// <summary>
    /// Monster indexes of a battle, in the order they were added.
    /// </summary>
    public class DataIndexSet : IEnumerable<int>
    {
        private readonly List<int> indexes = new List<int>();

        public void Add(int index)
        {
            indexes.Add(index);
        }

        public int Count()
        {
            return indexes.Count;
        }

        public IEnumerator<int> GetEnumerator()
        {
            return indexes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One player action of a fight, as the fight log keeps it.
    /// </summary>
    public class DataFightLogItem
    {
        /// <summary>
        /// The action's kind. The save keeps every action as this class, with the fields of all
        /// kinds; Typed makes such an action its own class again.
        /// </summary>
        public Kind kind;
        // A move's two cells.
        public int row1;
        public int col1;
        public int row2;
        public int col2;
        // A cast's card and cell.
        public int cardIndex;
        public int skillRow = -1;
        public int skillCol = -1;
        // The monster selected, -1 for none.
        public int targetPos;

        public enum Kind
        {
            None,
            CastSkill,
            MoveCell,
            Revive,
            SelectTarget,
            ExplodeBombs,
            KillMonsters,
        }

        /// <summary>
        /// The action as the class of its kind: itself if it is one already, or if its kind is
        /// unknown.
        /// </summary>
        public DataFightLogItem Typed()
        {
            DataFightLogItem item;
            switch (GetType() == typeof(DataFightLogItem) ? kind : Kind.None)
            {
                case Kind.CastSkill: item = new DataFightLogActionCastSkill(); break;
                case Kind.MoveCell: item = new DataFightLogActionMoveCell(); break;
                case Kind.Revive: item = new DataFightLogActionRevive(); break;
                case Kind.SelectTarget: item = new DataFightLogActionSelectTarget(); break;
                case Kind.ExplodeBombs: item = new DataFightLogActionExplodeBombs(); break;
                case Kind.KillMonsters: item = new DataFightLogActionKillMonsters(); break;
                default: return this;
            }
            item.row1 = row1;
            item.col1 = col1;
            item.row2 = row2;
            item.col2 = col2;
            item.cardIndex = cardIndex;
            item.skillRow = skillRow;
            item.skillCol = skillCol;
            item.targetPos = targetPos;
            return item;
        }
    }

    public class DataFightLogActionCastSkill : DataFightLogItem
    {
        public DataFightLogActionCastSkill()
        {
            kind = Kind.CastSkill;
        }

        public DataCellPos skillPos
        {
            get { return new DataCellPos(skillRow, skillCol); }
            set { skillRow = value.row; skillCol = value.col; }
        }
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
