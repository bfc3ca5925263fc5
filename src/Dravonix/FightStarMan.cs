/*
 * Keeps the fight statistics used for star ratings: rounds, removed cells, damage, revives and
 * money. Start or Restore must run first, because both set the statistics object and publish that
 * same object to the global game data. Cell removals are counted once per removal step, meaning
 * between a BeginCellRemoveStep call and the next one.
 */
using System;
using System.Collections.Generic;

namespace Dravonix
{
    public class FightStarMan : FightGameMan
    {
        public DataFightStatistics statistics;

        /// <summary>
        /// Positions already counted since the last BeginCellRemoveStep.
        /// </summary>
        private DataCellPosSet removedCell;

        public event Action<DataCellPos, int> OnGotMoney;

        public void Start()
        {
            this.statistics = new DataFightStatistics();
            Bean<GameData>.Instance.localfight.statistics = statistics;
        }

        public void Restore(DataFightStatistics income)
        {
            this.statistics = income;
            Bean<GameData>.Instance.localfight.statistics = statistics;
        }

        public void IncreaseRound()
        {
            statistics.rounds++;
        }

        public int Round()
        {
            return statistics.rounds;
        }

        public void BeginCellRemoveStep()
        {
            removedCell = default(DataCellPosSet);
        }

        /// <summary>
        /// Only positions not yet counted in this step are read, so overlapping removals count a
        /// cell once: {A,B} then {B,C} counts A, B and C. Type and state are read from the board as
        /// it is at the time of the call.
        /// </summary>
        public void RemoveCell(DataCellPosSet pos)
        {
            foreach (DataCellPos p in pos.Except(removedCell))
            {
                DataCell cell = this.BoardMan.board.GetCell(p);
                if (cell.IsCookType())
                {
                    statistics.cookRemoved++;
                }
                statistics.AddRemoveCells(cell.type, cell.state);
            }
            removedCell = removedCell.Union(pos);
        }

        public DungeonStatus GetStars(ConfDungeon dungeon)
        {
            return statistics.GetStars(dungeon);
        }

        /// <summary>
        /// Star 0 gives the plain pass text. A positive star reads the condition id at index star -
        /// 1, and an id of 0, a missing config or a negative star gives null.
        /// </summary>
        public string GetStarTip(ConfDungeon dungeon, int star)
        {
            if (star == 0)
            {
                return Locale.L("fight.win.pass");
            }

            if (star > 0)
            {
                int conditionId = dungeon.stars.GetItemEx(star - 1);
                if (conditionId != 0)
                {
                    ConfDungeonStarRequirement condition = Config.Get<ConfDungeonStarRequirement>(conditionId, true);
                    if (condition != null)
                    {
                        return condition.FormatTip(statistics);
                    }
                }
            }

            return null;
        }

        public override string ToString()
        {
            string ret = "Fight Statistics:\n";
            ret += "    " + "Rounds: " + statistics.rounds + ".\n";
            ret += "    " + "Remove Cells:\n";
            foreach (KeyValuePair<CellType, int> removeSizes in statistics.GetRemoveCellTypes())
            {
                ret += "      " + removeSizes.Key + ": " + removeSizes.Value + "\n";
            }
            return ret;
        }

        public void OnMonsterHurted(long dmg)
        {
            statistics.totalDamage += dmg;
        }

        public void OnRevive()
        {
            statistics.reviveCount++;
        }

        /// <summary>
        /// Only cells whose computed money is positive are added and announced, each with its own
        /// position.
        /// </summary>
        public void GetCellMoney(DataCellPosSet cells, DataBoard board)
        {
            foreach (DataCellPos p in cells)
            {
                DataCell cell = board.GetCell(p);
                int addMoney = cell.CalcMoney(this.DungeonMan.GetDungeonConf());
                if (addMoney > 0)
                {
                    StarMan.AddMoney(addMoney);
                    NotifyGotMoney(p, addMoney);
                }
            }
        }

        public void AddMoney(int addedMoney)
        {
            statistics.money += addedMoney;
        }

        private void NotifyGotMoney(DataCellPos pos, int money)
        {
            if (OnGotMoney != null)
            {
                OnGotMoney(pos, money);
            }
        }
    }
}
