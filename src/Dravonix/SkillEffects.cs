using System;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// One cast of a skill effect: Prepare reckons it against the fight as it is, then HasEffect
    /// tells whether it would do anything, and TakeEffect does it.
    /// </summary>
    public interface IEffectCastResult
    {
        void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger);

        bool HasEffect { get; }

        VisualEffect GetVisualEffect(ConfVisualEffect conf, VisualEffect.Flag flag);

        void TakeEffect(Coordinator coordinator);
    }

    /// <summary>
    /// A visual effect to play for a cast, on the monsters it hits.
    /// </summary>
    public class VisualEffect
    {
        public enum Flag
        {
            PlayOnce,
        }

        public ConfVisualEffect conf;
        public Flag flag;
        public DataIndexSet monsters;
    }

    /// <summary>
    /// A cast that does nothing, and the base of those that do.
    /// </summary>
    public class SkillCastResult : IEffectCastResult
    {
        protected DataIndexSet targets = new DataIndexSet();

        public virtual void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
        }

        public virtual bool HasEffect
        {
            get { return false; }
        }

        public VisualEffect GetVisualEffect(ConfVisualEffect conf, VisualEffect.Flag flag)
        {
            return new VisualEffect { conf = conf, flag = flag, monsters = targets };
        }

        public virtual void TakeEffect(Coordinator coordinator)
        {
        }
    }

    /// <summary>
    /// Damage to the target monster (the selected one while it lives, else the first one alive),
    /// to every monster alive, or to the one monster given, reckoned by SkillUtil from the
    /// attacking card's attack (none without a card).
    /// </summary>
    public class SkillAttackResult : SkillCastResult
    {
        private readonly DataAttackMonsterParameter parameter;
        private readonly bool targetAll;
        private readonly DataFightCard card;
        private readonly DataMonster only;
        private readonly List<long> damages = new List<long>();
        private DataBattle battle;

        public SkillAttackResult(DataAttackMonsterParameter parameter, bool targetAll, DataFightCard card, DataMonster only = null)
        {
            this.parameter = parameter;
            this.targetAll = targetAll;
            this.card = card;
            this.only = only;
        }

        public override void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
            battle = state.battle;
            targets = new DataIndexSet();
            damages.Clear();
            foreach (DataMonster monster in state.Targets(targetAll, only))
            {
                targets.Add(monster.index);
            }
            SkillUtil.CalcMonsterListAttacks(damages, board, battle, parameter, card != null ? card.Atk : 0, targets);
        }

        public override bool HasEffect
        {
            get { return damages.Count > 0; }
        }

        public override void TakeEffect(Coordinator coordinator)
        {
            long done = 0;
            int i = 0;
            foreach (int index in targets)
            {
                done += coordinator.HurtMonster(battle.GetMonster(index), damages[i++]);
            }
            coordinator.ShowFloatInfo(Locale.L("fight.info.skill.attack", done));
        }
    }

    /// <summary>
    /// A cast reckoned by a function of the fight as it is when prepared, which gives what the
    /// cast does, or null when it would do nothing.
    /// </summary>
    public class EffectCastResult : SkillCastResult
    {
        public delegate Action<Coordinator> Reckon(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state);

        private readonly Reckon reckon;
        private Action<Coordinator> take;

        public EffectCastResult(Reckon reckon)
        {
            this.reckon = reckon;
        }

        public override void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
            take = reckon(random, board, player, state);
        }

        public override bool HasEffect
        {
            get { return take != null; }
        }

        public override void TakeEffect(Coordinator coordinator)
        {
            take(coordinator);
        }

        /// <summary>
        /// Heals the living player, reckoned by SkillUtil with the card's heal (none without a
        /// card); nothing at full hp.
        /// </summary>
        public static EffectCastResult HealPlayer(SkillHealType type, long value, CellType cellType, DataFightCard card)
        {
            return new EffectCastResult((random, board, player, state) =>
            {
                long heal = player.hp > 0 && player.hp < player.hpMax ? SkillUtil.CalcPlayerHeal(player, card ?? new DataFightCard(), board, value, type, cellType) : 0;
                return heal <= 0 ? (Action<Coordinator>)null : c => c.ShowFloatInfo(Locale.L("fight.info.skill.heal", c.HealPlayer(heal)));
            });
        }

        /// <summary>
        /// Heals the monster, or every monster alive, reckoned by SkillUtil; nothing at full hp.
        /// </summary>
        public static EffectCastResult HealMonsters(SkillHealType type, long value, CellType cellType, DataMonster monster, bool all)
        {
            return new EffectCastResult((random, board, player, state) =>
            {
                List<DataMonster> hurt = state.battle.monsters.FindAll(m => !m.IsDead && m.hp < m.hpMax && (all || m == monster));
                return hurt.Count == 0 ? (Action<Coordinator>)null : c => hurt.ForEach(m =>
                {
                    long heal = Math.Min(SkillUtil.CalcMonsterHeal(board, m, value, type, cellType), m.hpMax - m.hp);
                    m.hp += heal;
                    c.ShowFloatInfo(Locale.L("fight.info.monster.heal", m.Conf.name, heal));
                });
            });
        }

        /// <summary>
        /// An attack on the living player, reckoned by SkillUtil from the attacker's attack (who,
        /// null for the player's own side); less the player's defence against the colour, unless
        /// the kind of damage ignores defence.
        /// </summary>
        public static EffectCastResult HurtPlayer(DataAttackParameter attack, long atk, CellType type, string who)
        {
            return new EffectCastResult((random, board, player, state) =>
            {
                long damage;
                bool ignoreDefense;
                SkillUtil.CalcDamageToPlayer(out damage, out ignoreDefense, board, player, attack, atk);
                return player.hp <= 0 || damage <= 0 ? (Action<Coordinator>)null
                    : c => c.ShowFloatInfo(Locale.L(who != null ? "fight.info.hurt" : "fight.info.lose", who ?? "", c.HurtPlayer(damage, ignoreDefense ? CellType.CELL_TYPE_NULL : type)));
            });
        }
    }

    /// <summary>
    /// Casts of several effects, each cast where its condition holds (always without one) when
    /// prepared; it has an effect when one of them has.
    /// </summary>
    public class CombineResult : SkillCastResult
    {
        private readonly List<KeyValuePair<IEffectCastResult, ConfCondition>> casts = new List<KeyValuePair<IEffectCastResult, ConfCondition>>();
        private readonly List<IEffectCastResult> chosen = new List<IEffectCastResult>();
        private readonly DataMonster monster;

        /// <summary>
        /// The casts of the parts with their conditions; those on a monster's hp are about the
        /// monster given, or the target.
        /// </summary>
        public static CombineResult Of<T>(IEnumerable<T> parts, DataMonster monster, Func<T, IEffectCastResult> cast, Func<T, ConfCondition> condition)
        {
            var result = new CombineResult(monster);
            foreach (T part in parts)
            {
                result.casts.Add(new KeyValuePair<IEffectCastResult, ConfCondition>(cast(part), condition(part)));
            }
            return result;
        }

        private CombineResult(DataMonster monster)
        {
            this.monster = monster;
        }

        public override void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
            chosen.Clear();
            foreach (KeyValuePair<IEffectCastResult, ConfCondition> cast in casts)
            {
                if (ConfCondition.Holds(cast.Value, player, board, state, monster))
                {
                    cast.Key.Prepare(random, board, player, state, trigger);
                    chosen.Add(cast.Key);
                }
            }
        }

        public override bool HasEffect
        {
            get { return chosen.Exists(c => c.HasEffect); }
        }

        // Each part is worked out on the fight as the parts before it left it; a part that
        // kills the player is the last.
        public override void TakeEffect(Coordinator coordinator)
        {
            foreach (IEffectCastResult cast in chosen)
            {
                if (coordinator.PlayerMan.player.hp <= 0)
                {
                    break;
                }
                coordinator.Cast(cast);
            }
        }
    }
}
