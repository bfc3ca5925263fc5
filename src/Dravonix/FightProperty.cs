/*
 * Holds the per-fight stat modifiers for monsters and for the player. MonsterPropertyChangeMap
 * keeps one value per change type, seeded from a shared default table. The player classes keep
 * fixed-size arrays whose slots come from the static id tables in PlayerPropertyChangeMap. Writers
 * take an int bit mask and update every mapped type whose bits it contains, while readers look up
 * one exact type and return 0 for unmapped ones. Percentages start at 100 and multiply, weights
 * and sizes start at 0 and add, and each class's Reset restores its starting values;
 * PlayerPropertyChangeMap.Reset calls every player part's Reset.
 */
using System.Collections.Generic;

namespace Dravonix
{
    public class MonsterPropertyChangeMap
    {
        /// <summary>
        /// Starting values: every percentage entry is 100, meaning unchanged, and the flat defence
        /// bonus is 0. These keys are the only ones the instance map ever holds, so GetProperty and
        /// ChangeProperty throw KeyNotFoundException for any other change type.
        /// </summary>
        private static readonly Dictionary<MonsterPropertyChangeType, long> DefaultMap = new Dictionary<MonsterPropertyChangeType, long>(Singleton<MonsterPropertyChangeTypeEqualityComparer>.Instance)
        {
            { MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE,       100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DEF_PERCENTAGE,       100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST,            0   },
            { MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_RED,   100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_GREEN, 100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_BLUE,  100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_YELLOW,100 },
            { MonsterPropertyChangeType.MONSTER_PROP_DMG_PERCENTAGE_PURPLE,100 },
        };

        /// <summary>
        /// Starts false, so the constructor's ResetToDefault really copies DefaultMap in. It is set
        /// true after a copy and cleared by every ChangeProperty, so repeated resets with no change
        /// in between skip the copy.
        /// </summary>
        private bool isDefault;
        private readonly Dictionary<MonsterPropertyChangeType, long> map;

        public MonsterPropertyChangeMap()
        {
            map = new Dictionary<MonsterPropertyChangeType, long>(Singleton<MonsterPropertyChangeTypeEqualityComparer>.Instance);
            ResetToDefault();
        }

        /// <summary>
        /// DEF_CONST is added to, while every other entry is scaled as a percentage with integer
        /// division, so changes compound and truncate: ATK 100 changed by 150 gives 150, then by 50
        /// gives 75, then by 33 gives 24.
        /// </summary>
        public void ChangeProperty(MonsterPropertyChangeType changeType, int value)
        {
            // Cleared before the write so the next ResetToDefault restores the defaults instead of
            // skipping.
            MarkAsNoneDefault();

            if (changeType == MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST)
            {
                map[changeType] += value;
            }
            else
            {
                map[changeType] = map[changeType] * value / 100;
            }
        }

        public long GetProperty(MonsterPropertyChangeType changeType)
        {
            return map[changeType];
        }

        public void ResetToDefault()
        {
            if (!isDefault)
            {
                foreach (KeyValuePair<MonsterPropertyChangeType, long> kvp in DefaultMap)
                {
                    map[kvp.Key] = kvp.Value;
                }
                
                isDefault = true;
            }
        }

        private void MarkAsNoneDefault()
        {
            isDefault = false;
        }
    }

    /// <summary>
    /// Holds one attack percentage per removable cell type, each starting at 100 and compounding
    /// with every MultiplyAtk until Reset.
    /// </summary>
    public class PropertyChangeAttack
    {
        /// <summary>
        /// A slot for each index of RemovableTypeId, match-any's 6 too.
        /// </summary>
        private readonly int[] atk = {100, 100, 100, 100, 100, 100, 100};

        public PropertyChangeAttack()
        {
        }

        public void Reset()
        {
            atk[0] = 100;
            atk[1] = 100;
            atk[2] = 100;
            atk[3] = 100;
            atk[4] = 100;
            atk[5] = 100;
            atk[6] = 100;
        }

        /// <summary>
        /// cellTypeCard is a bit mask: every removable type whose bits are all present in it is
        /// scaled, so one call can change several slots. Integer division truncates: 100 scaled by
        /// 120 twice gives 120, then 144.
        /// </summary>
        public void MultiplyAtk(int cellTypeCard, int percentage)
        {
            foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                int mask = (int)pair.Key;
                if ((cellTypeCard & mask) == mask)
                {
                    atk[pair.Value] = atk[pair.Value] * percentage / 100;
                }
            }
        }

        /// <summary>
        /// Reads by exact key rather than by mask, so a combined type that is not itself a key in
        /// RemovableTypeId gives 0.
        /// </summary>
        public int GetAtk(CellType cellTypeCard)
        {
            return PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellTypeCard) ? atk[PlayerPropertyChangeMap.RemovableTypeId[cellTypeCard]] : 0;
        }
    }

    public class PropertyChangeCellGenWeight
    {
        /// <summary>
        /// Additive weight per droppable type, indexed by DroppableTypeId and starting at 0.
        /// </summary>
        private readonly int[] additionalCellTypeWeight = new int[8];
        /// <summary>
        /// Rows are indexed by DroppableTypeId (8 types) and columns by DroppableStateId (9
        /// states).
        /// </summary>
        public readonly int[][] additionalCellTypeAndStateWeight = { new int[9], new int[9], new int[9], new int[9], new int[9], new int[9], new int[9], new int[9] };

        public PropertyChangeCellGenWeight()
        {
        }

        public void Reset()
        {
            for (int i = 0; i < this.additionalCellTypeAndStateWeight.Length; i++)
            {
                for (int j = 0; j < this.additionalCellTypeAndStateWeight[i].Length; j++)
                {
                    this.additionalCellTypeAndStateWeight[i][j] = 0;
                }
            }

            for (int i = 0; i < this.additionalCellTypeWeight.Length; i++)
            {
                this.additionalCellTypeWeight[i] = 0;
            }
        }

        /// <summary>
        /// Adds weight to every droppable type whose bits are all in cellType. Values accumulate
        /// until Reset, so adding 5 twice gives 10.
        /// </summary>
        public void AddTypeWeight(CellType cellType, int weight)
        {
            foreach (var pair in PlayerPropertyChangeMap.DroppableTypeId)
            {
                if ((cellType & pair.Key) == pair.Key)
                {
                    this.additionalCellTypeWeight[pair.Value] += weight;
                }
            }
        }

        /// <summary>
        /// A state that is not in DroppableStateId is ignored entirely. Otherwise weight goes to
        /// that state's column for every droppable type contained in cellType.
        /// </summary>
        public void AddStateWeight(CellType cellType, CellState cellState, int weight)
        {
            if (PlayerPropertyChangeMap.DroppableStateId.ContainsKey(cellState))
            {
                foreach (var pair in PlayerPropertyChangeMap.DroppableTypeId)
                {
                    if ((cellType & pair.Key) == pair.Key)
                    {
                        this.additionalCellTypeAndStateWeight[pair.Value][PlayerPropertyChangeMap.DroppableStateId[cellState]] += weight;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for any type that is not an exact key.
        /// </summary>
        public int GetTypeWeight(CellType cellType)
        {
            return PlayerPropertyChangeMap.DroppableTypeId.ContainsKey(cellType) ? additionalCellTypeWeight[PlayerPropertyChangeMap.DroppableTypeId[cellType]] : 0;
        }

        public int GetStateWeight(CellType cellType, CellState state)
        {
            return (PlayerPropertyChangeMap.DroppableTypeId.ContainsKey(cellType) && PlayerPropertyChangeMap.DroppableStateId.ContainsKey(state)) ? additionalCellTypeAndStateWeight[PlayerPropertyChangeMap.DroppableTypeId[cellType]][PlayerPropertyChangeMap.DroppableStateId[state]] : 0;
        }
    }

    /// <summary>
    /// Running total of store size changes. AddSize accumulates signed values, so +2 then -1 leaves
    /// SizeAdded at 1, until Reset sets it back to 0.
    /// </summary>
    public class PropertyChangeCellStoreSize
    {
        private int size_change;

        public PropertyChangeCellStoreSize()
        {
        }

        public int SizeAdded
        {
            get
            {
                return size_change;
            }
        }

        public void Reset()
        {
            this.size_change = 0;
        }
        
        public void AddSize(int value)
        {
            this.size_change += value;
        }
    }

    /// <summary>
    /// Same layout and rules as PropertyChangeAttack, applied to defence percentages.
    /// </summary>
    public class PropertyChangeDef
    {
        private readonly int[] def = { 100, 100, 100, 100, 100, 100, 100 };

        public PropertyChangeDef() { }

        public void Reset()
        {
            def[0] = 100;
            def[1] = 100;
            def[2] = 100;
            def[3] = 100;
            def[4] = 100;
            def[5] = 100;
            def[6] = 100;
        }

        public void MultiplyDef(int type, int percentage)
        {
            foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                int mask = (int)pair.Key;
                if ((type & mask) == mask)
                {
                    def[pair.Value] = def[pair.Value] * percentage / 100;
                }
            }
        }

        public int GetDef(CellType cellType)
        {
            return PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellType) ? def[PlayerPropertyChangeMap.RemovableTypeId[cellType]] : 0;
        }
    }

    /// <summary>
    /// Same layout and rules as PropertyChangeAttack, applied to heal percentages.
    /// </summary>
    public class PropertyChangeHeal
    {
        private readonly int[] heal = { 100, 100, 100, 100, 100, 100, 100 };

        public PropertyChangeHeal()
        {
        }

        public void Reset()
        {
            heal[0] = 100;
            heal[1] = 100;
            heal[2] = 100;
            heal[3] = 100;
            heal[4] = 100;
            heal[5] = 100;
            heal[6] = 100;
        }

        public void MultiplyHeal(int type, int percentage)
        {
            foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                int mask = (int)pair.Key;
                if ((type & mask) == mask)
                {
                    heal[pair.Value] = heal[pair.Value] * percentage / 100;
                }
            }
        }

        public int GetHeal(CellType cellType)
        {
            return PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellType) ? this.heal[PlayerPropertyChangeMap.RemovableTypeId[cellType]] : 0;
        }
    }

    /// <summary>
    /// Same layout and rules as PropertyChangeAttack, applied to hp percentages.
    /// </summary>
    public class PropertyChangeHp
    {
        private readonly int[] hp = { 100, 100, 100, 100, 100, 100, 100 };

        public PropertyChangeHp()
        {
        }

        public void Reset()
        {
            hp[0] = 100;
            hp[1] = 100;
            hp[2] = 100;
            hp[3] = 100;
            hp[4] = 100;
            hp[5] = 100;
            hp[6] = 100;
        }

        public void MultiplyHp(int type, int percentage)
        {
            foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                int mask = (int)pair.Key;
                if ((type & mask) == mask)
                {
                    hp[pair.Value] = hp[pair.Value] * percentage / 100;
                }
            }
        }

        public int GetHp(CellType cellType)
        {
            return PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellType) ? this.hp[PlayerPropertyChangeMap.RemovableTypeId[cellType]] : 0;
        }
    }

    /// <summary>
    /// Three on/off flags, all false after Reset.
    /// </summary>
    public class PropertyChangeSwitches
    {
        public PropertyChangeSwitches()
        {
        }

        public bool DisableDrop { get; set; }

        public bool PreventDeath { get; set; }

        public bool StopSkillCd { get; set; }

        public void Reset()
        {
            DisableDrop = false;
            PreventDeath = false;
            StopSkillCd = false;
        }
    }

    public class PropertyChangeTranscolor
    {
        // transcolor[provider][consumer] = rate
        private readonly int[][] transcolor = 
            {
                new[] {100, 0, 0, 0, 0, 0, 0},
                new[] {0, 100, 0, 0, 0, 0, 0},
                new[] {0, 0, 100, 0, 0, 0, 0},
                new[] {0, 0, 0, 100, 0, 0, 0},
                new[] {0, 0, 0, 0, 100, 0, 0},
                new[] {0, 0, 0, 0, 0, 100, 0},
                new[] {100, 100, 100, 100, 100, 100, 0},
            };

        // 是否允许有某些类型的色子攻击
        private readonly bool[] enableAtk = { true, true, true, true, true, true, true };

        public PropertyChangeTranscolor()
        {
        }

        /// <summary>
        /// Rebuilds the default in three passes. The first sets the diagonal for indices 0 to 5,
        /// the second puts 100 across the match-any row (index 6) up to column 5, and the third
        /// writes 0 down the whole last column. The third pass also sets [6][6] to 0 and undoes any
        /// SetTranscolor raise in that column.
        /// </summary>
        public void Reset()
        {
            for (int provider = 0; provider < transcolor.Length - 1; ++provider)
            {
                for (int consumer = 0; consumer < transcolor[provider].Length - 1; ++consumer)
                {
                    transcolor[provider][consumer] = provider == consumer ? 100 : 0;
                }
            }

            for (int cost = 0, count = transcolor[transcolor.Length - 1].Length - 1; cost < count; ++cost)
            {
                transcolor[transcolor.Length - 1][cost] = 100;
            }

            for (int provider = 0; provider < transcolor.Length; ++provider)
            {
                int cost = transcolor[provider].Length - 1;
                transcolor[provider][cost] = 0;
            }

            for (int provider = 0; provider < enableAtk.Length; ++provider)
            {
                enableAtk[provider] = true;
            }
        }

        /// <summary>
        /// Every pair of removable types contained in cellTypeRemove and cellTypeCard is raised to
        /// atkbase but never lowered: a rate of 0 given 50 becomes 50, while the default 100 on the
        /// diagonal stays 100. Only Reset brings rates back down.
        /// </summary>
        public void SetTranscolor(int cellTypeRemove, int cellTypeCard, int atkbase)
        {
            foreach (KeyValuePair<CellType, int> removePair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                foreach (KeyValuePair<CellType, int> cardPair in PlayerPropertyChangeMap.RemovableTypeId)
                {
                    int maskRemove = (int)removePair.Key;
                    int maskCard  = (int)cardPair.Key;

                    if (((cellTypeRemove & maskRemove) == maskRemove) && ((cellTypeCard & maskCard) == maskCard))
                    {
                        transcolor[removePair.Value][cardPair.Value] = System.Math.Max(transcolor[removePair.Value][cardPair.Value], atkbase);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag for every removable type whose bits are all in cellTypes. A disabled
        /// consumer makes GetTranscolorBase return 0 and is left out of GetTranscolors, whatever
        /// its rate.
        /// </summary>
        public void SetAttackEnabled(int cellTypes, bool isEnabled)
        {
            foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
            {
                int mask = (int)pair.Key;
                if ((mask & cellTypes) == mask)
                {
                    enableAtk[pair.Value] = isEnabled;
                }
            }
        }

        /// <summary>
        /// Returns 0 when either type is not an exact key or the card type's attack is disabled.
        /// </summary>
        public int GetTranscolorBase(CellType cellTypeRemove, CellType cellTypeCard)
        {
            return (PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellTypeRemove) && PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellTypeCard) && enableAtk[PlayerPropertyChangeMap.RemovableTypeId[cellTypeCard]]) 
                    ? transcolor[PlayerPropertyChangeMap.RemovableTypeId[cellTypeRemove]][PlayerPropertyChangeMap.RemovableTypeId[cellTypeCard]]
                    : 0;
        }

        /// <summary>
        /// Appends to outList without clearing it. With defaults, removing red lists red only,
        /// while removing the match-any type lists the types at indices 0 to 5.
        /// </summary>
        public void GetTranscolors(List<CellType> outList, CellType cellTypeRemove)
        {
            if (PlayerPropertyChangeMap.RemovableTypeId.ContainsKey(cellTypeRemove))
            {
                int[] costs = transcolor[PlayerPropertyChangeMap.RemovableTypeId[cellTypeRemove]];
                foreach (KeyValuePair<CellType, int> pair in PlayerPropertyChangeMap.RemovableTypeId)
                {
                    if (enableAtk[pair.Value] && costs[pair.Value] > 0)
                    {
                        outList.Add(pair.Key);
                    }
                }
            }
        }
    }
}
