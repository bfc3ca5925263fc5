namespace Dravonix
{
    /// <summary>
    /// The fight in progress: its record, which is the save's local fight, and whether it is the
    /// player's own fight, a replay or a simulation. The board engine plays the fight on that
    /// record; this class begins and ends fights and answers what the game asks about the one
    /// going on.
    /// </summary>
    public class FightServer : Bean<FightServer>
    {
        private DataLocalFight fight;
        private DataLocalFight lastFight;
        private FightDebugReplayRecorder debugListener;

        /// <summary>
        /// The recorder hears of each fight that begins and ends, except simulations.
        /// </summary>
        public void InitDebugListener(FightDebugReplayRecorder listener)
        {
            debugListener = listener;
        }

        /// <summary>
        /// Begins a fight in the dungeon with the team. The helper friend is the one that the
        /// save's local fight, or the fight just ended, has for this same fight of the dungeon.
        /// </summary>
        public DataLocalFight Start(DataDungeon dungeon, DataFightTeam team, DataLocalFight.Type type)
        {
            var record = new DataLocalFight
            {
                dungeon = dungeon,
                team = team,
                type = type,
                friend = FindFriend(dungeon, Bean<GameData>.Instance.localfight) ?? FindFriend(dungeon, lastFight),
            };
            Restore(record);
            return record;
        }

        private static DataFriend FindFriend(DataDungeon dungeon, DataLocalFight other)
        {
            if (other == null || other.dungeon == null || other.dungeon.dungeonId != dungeon.dungeonId || other.dungeon.fightId != dungeon.fightId)
            {
                return null;
            }
            return other.friend;
        }

        /// <summary>
        /// Takes a fight up from its record, as the record has it. The record becomes the save's
        /// local fight, and a normal fight is written to the save at once.
        /// </summary>
        public void Restore(DataLocalFight record)
        {
            Global.Assert(!IsInFight(), "a fight is going on");
            Global.Assert(record.dungeon != null, "a fight without a dungeon");
            fight = record;
            Bean<GameData>.Instance.localfight = record;
            if (record.type == DataLocalFight.Type.Normal)
            {
                Bean<UserMan>.Instance.WriteData();
            }
            if (debugListener != null && record.type != DataLocalFight.Type.LocaleSimulation)
            {
                debugListener.OnFightBegin(record);
            }
        }

        /// <summary>
        /// Does one player action of the fight going on: it goes into the fight's log, in order.
        /// </summary>
        public void DoAction(DataFightLogItem action)
        {
            Global.Assert(IsInFight(), "no fight is going on");
            Global.Assert(action != null);
            fight.log.actions.Add(action);
        }

        /// <summary>
        /// Ends the fight going on, if any, and takes the fight out of the save, so it is not
        /// taken up again.
        /// </summary>
        public void Exit()
        {
            DataLocalFight saved = Bean<GameData>.Instance.localfight;
            DataLocalFight ended = fight ?? (saved.dungeon != null ? saved : null);
            fight = null;
            if (ended == null)
            {
                return;
            }
            lastFight = ended;
            Bean<GameData>.Instance.localfight = new DataLocalFight();
            Bean<UserMan>.Instance.WriteData();
            if (debugListener != null && ended.type != DataLocalFight.Type.LocaleSimulation)
            {
                debugListener.OnFightExit(ended);
            }
        }

        public bool IsInFight()
        {
            return fight != null;
        }

        /// <summary>
        /// Whether the fight going on is the player's own, not a replay or simulation.
        /// </summary>
        public bool IsInNormalFight()
        {
            return fight != null && fight.type == DataLocalFight.Type.Normal;
        }

        /// <summary>
        /// A normal fight can start again until it is won; a won fight goes on to its result.
        /// </summary>
        public bool CanRestart()
        {
            return IsInNormalFight() && !fight.IsSuccess();
        }

        /// <summary>
        /// The record of the fight going on, or null.
        /// </summary>
        public DataLocalFight GetFight()
        {
            return fight;
        }
    }

    public class FightMan : Bean<FightMan>
    {
        /// <summary>
        /// The team for a fight in the dungeon: copies of the cards of the role's team by slot
        /// (a slot whose card the role no longer has is empty), and the helper friend's card.
        /// </summary>
        public DataFightTeam CreateFightTeam(DataDungeon dungeon)
        {
            DataNet net = Bean<GameData>.Instance.net;
            var team = new DataFightTeam { teamindex = net.team.teamindex, partner = dungeon.partner };
            foreach (long serial in net.team.cards)
            {
                DataCard card;
                team.cards.Add(net.card.cards.TryGetValue(serial, out card)
                    ? new DataCard(card.serial, card.id, card.lv, card.exp_in_current_lv, card.card_evolve, card.card_equipe_slot1, card.card_equipe_slot2, card.card_equipe_slot3, card.card_equipe_slot4)
                    : null);
            }
            return team;
        }
    }
}
