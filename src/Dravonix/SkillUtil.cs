/*
 * Static helpers for skills: random selection of matching board cells, heal amounts for the player
 * and for monsters, and damage for skill attacks on monsters or on the player. Each calculation
 * switches on a configured type and uses integer arithmetic, so percentages truncate toward zero.
 * The cell-count modes share GetCellCountByType, which counts cells of one type in any state.
 */
using System;
using System.Collections.Generic;

namespace Dravonix
{
    public class SkillUtil
    {
        /// <summary>
        /// Returns at most cellCount positions, chosen at random from the cells that pass filter
        /// (when given) and Accept. A negative cellCount gives an empty set, and with fewer matches
        /// than cellCount all of them are returned.
        /// </summary>
        public static DataCellPosSet FindRandomCellList(IRandomGenerator random, DataBoard board, int cellCount, CellType cellType, CellState cellState, Func<DataCellPos, bool> filter = null)
        {
            DataCellPosSet matchedList = DataCellPosSet.Empty;

            //  find all cell match type in board
            foreach (DataCellPos p in board)
            {
                if ((filter == null) || filter(p))
                {
                    DataCell cell = board.GetCell(p);
                    if (cell.Accept(cellType, cellState))
                    {
                        // Add returns the updated set, which is assigned back.
                        matchedList = matchedList.Add(p.Row, p.Col);
                    }
                }
            }

            //  randomly remove cells from list, until list in cell count range
            while (matchedList.Count > Math.Max(cellCount, 0))
            {
                //  reserviore algorithm
                int count = 1;
                // Each pass drops one position. Scanning in order, the k-th position replaces the
                // reserved one when RandomIntRange(0, k) returns 0, and whatever is reserved at
                // the end is removed. Each pass scans the whole set, so trimming n matches down to
                // cellCount costs about n times the number removed.
                DataCellPos reserve = DataCellPos.Invalid;
                foreach (DataCellPos p in matchedList)
                {
                    if (random.RandomIntRange(0, count) == 0)
                    {
                        reserve = p;
                    }
                    ++count;
                }
                matchedList = matchedList.Except(reserve);
            }

            return matchedList;
        }

        /// <summary>
        /// The heal type picks the formula. CONST returns value, and CARD_HEAL_PERCENTAGE scales
        /// the card's Heal (Heal 200 with value 50 gives 100). TARGET_HP_PERCENTAGE scales hpMax,
        /// and CELL_COUNT multiplies the number of healCellType cells by value. Any other type
        /// returns value unchanged.
        /// </summary>
        public static long CalcPlayerHeal(DataFightPlayer player, DataFightCard card, DataBoard board, long value, SkillHealType healType, CellType healCellType)
        {
            long healingValue = value;

            switch (healType)
            {
                case SkillHealType.SKILL_HEAL_TYPE_CONST:
                    healingValue = value;
                    break;

                case SkillHealType.SKILL_HEAL_TYPE_CARD_HEAL_PERCENTAGE:
                    healingValue = card.Heal * value / 100;
                    break;

                case SkillHealType.SKILL_HEAL_TYPE_TARGET_HP_PERCENTAGE:
                    healingValue = player.hpMax * value / 100;
                    break;

                case SkillHealType.SKILL_HEAL_TYPE_CELL_COUNT:
                    healingValue = GetCellCountByType(board, healCellType) * value;
                    break;
            }

            return healingValue;
        }

        /// <summary>
        /// Uses the same formulas without the card mode, so CARD_HEAL_PERCENTAGE and any other
        /// unlisted type return value unchanged. The percentage mode uses the monster's HpMax.
        /// </summary>
        public static long CalcMonsterHeal(DataBoard board, DataMonster monster, long value, SkillHealType healType, CellType healCellType)
        {
            long healingValue = value;

            switch (healType)
            {
                case SkillHealType.SKILL_HEAL_TYPE_CONST:
                    healingValue = value;
                    break;

                case SkillHealType.SKILL_HEAL_TYPE_TARGET_HP_PERCENTAGE:
                    healingValue = monster.HpMax * value / 100;
                    break;

                case SkillHealType.SKILL_HEAL_TYPE_CELL_COUNT:
                    healingValue = GetCellCountByType(board, healCellType) * value;
                    break;
            }

            return healingValue;
        }

        /// <summary>
        /// Appends one damage per monster to outDamages, in monsterList order and without clearing
        /// it, each passed through LimitDamageInParameterRange. An unknown damage type is logged
        /// and appends nothing, leaving outDamages shorter than monsterList.
        /// </summary>
        public static void CalcMonsterListAttacks(List<long> outDamages, DataBoard board, DataBattle battle, DataAttackMonsterParameter parameter, long sourceAtk, DataIndexSet monsterList)
        {
            switch (parameter.damage_type)
            {
                case SkillDamageType.SKILL_DAMAGE_TYPE_CONST:
                    for (int i = 0; i < monsterList.Count(); ++i)
                    {
                        long damage = parameter.LimitDamageInParameterRange(parameter.atk);
                        outDamages.Add(damage);
                    }
                    break;

                // Computed per monster from its current Hp: Hp 800 with atk 25 gives 200 before
                // limiting.
                case SkillDamageType.SKILL_DAMAGE_TYPE_TARGET_HP_PERCENTAGE:
                    {
                        long atk = parameter.atk;
                        foreach (int index in monsterList)
                        {
                            DataMonster monster = battle.GetMonster(index);
                            long damage = parameter.LimitDamageInParameterRange(monster.Hp * atk / 100);
                            outDamages.Add(damage);
                        }
                    }
                    break;

                case SkillDamageType.SKILL_DAMAGE_TYPE_TARGET_MAX_HP_PERCENTAGE:
                    {
                        long atk = parameter.atk;
                        foreach (int index in monsterList)
                        {
                            DataMonster monster = battle.GetMonster(index);
                            long damage = parameter.LimitDamageInParameterRange(monster.HpMax * atk / 100);
                            outDamages.Add(damage);
                        }
                    }
                    break;

                // One value for all targets: sourceAtk 400 with atk 150 gives 600 before limiting.
                case SkillDamageType.SKILL_DAMAGE_TYPE_ATK_PERCENTAGE:
                    {
                        long atk = parameter.atk;
                        long damage = parameter.LimitDamageInParameterRange(sourceAtk * atk / 100);
                        for (int i = 0; i < monsterList.Count(); ++i)
                        {
                            outDamages.Add(damage);
                        }
                    }
                    break;

                // The cell count times atk is the damage for each target, not a total split among
                // them.
                case SkillDamageType.SKILL_DAMAGE_TYPE_CELL_COUNT:
                    {
                        long totalDamage = GetCellCountByType(board, parameter.board_cell_type) * parameter.atk;
                        long damage = parameter.LimitDamageInParameterRange(totalDamage);
                        for (int i = 0; i < monsterList.Count(); ++i)
                        {
                            outDamages.Add(damage);
                        }
                    }
                    break;

                default:
                    LogMan.Error("Unknown SkillDamageType: " + parameter.damage_type);
                    break;
            }
        }

        /// <summary>
        /// Both out values are set on every path, and damage is not limited here. The HP-based
        /// modes set ignoreDefense, for example hpMax 1000 with atk 10 gives 100, while the others
        /// leave it false. An unknown type is logged and yields 0.
        /// </summary>
        public static void CalcDamageToPlayer(out long dmg, out bool ignoreDefense, DataBoard board, DataFightPlayer player, DataAttackParameter parameter, long attack)
        {
            switch (parameter.damage_type)
            {
                case SkillDamageType.SKILL_DAMAGE_TYPE_CONST:
                    dmg = parameter.atk;
                    ignoreDefense = false;
                    break;
                case SkillDamageType.SKILL_DAMAGE_TYPE_TARGET_HP_PERCENTAGE:
                    {
                        long atk = parameter.atk;
                        dmg = player.hp * atk / 100;
                        ignoreDefense = true;
                    }
                    break;
                case SkillDamageType.SKILL_DAMAGE_TYPE_TARGET_MAX_HP_PERCENTAGE:
                    {
                        long atk = parameter.atk;
                        dmg = player.hpMax * atk / 100;
                        ignoreDefense = true;
                    }
                    break;
                // Both ATK percentage types scale attack: attack 300 with atk 50 gives 150.
                case SkillDamageType.SKILL_DAMAGE_TYPE_ATK_PERCENTAGE:
                case SkillDamageType.SKILL_DAMAGE_TYPE_ATK_PERCENTAGE_WITHCHANGE_MAP:
                    {
                        long atk = parameter.atk;
                        dmg = attack * atk / 100;
                        ignoreDefense = false;
                    }
                    break;
                case SkillDamageType.SKILL_DAMAGE_TYPE_CELL_COUNT:
                    {
                        dmg = GetCellCountByType(board, parameter.board_cell_type) * parameter.atk;
                        ignoreDefense = false;
                    }
                    break;
                default:
                    dmg = 0;
                    ignoreDefense = false;
                    LogMan.Error("Unknown Attack Type: " + parameter.damage_type);
                    break;
            }
        }

        /// <summary>
        /// Counts cells of cellType in any state; the pooled temporary list is released by the
        /// using block after the count is read.
        /// </summary>
        private static int GetCellCountByType(DataBoard board, CellType cellType)
        {
            using (var validList = TempList<DataCellPos>.Alloc())
            {
                board.FindCellPosListByTypeAndState(validList, cellType, CellState.CELL_STATE_ANY, null);
                return validList.Count;
            }
        }
    }
}
