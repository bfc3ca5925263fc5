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
    /// or to every monster alive, reckoned by SkillUtil from the casting card's attack.
    /// </summary>
    public class SkillAttackResult : SkillCastResult
    {
        private readonly ConfSkillEffectAttack conf;
        private readonly DataFightCard card;
        private readonly List<long> damages = new List<long>();
        private DataBattle battle;

        public SkillAttackResult(ConfSkillEffectAttack conf, DataFightCard card)
        {
            this.conf = conf;
            this.card = card;
        }

        public override void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
            battle = state.battle;
            targets = new DataIndexSet();
            damages.Clear();
            DataMonster target = state.Target();
            foreach (DataMonster monster in battle.monsters)
            {
                if (!monster.IsDead && (conf.target_all || monster == target))
                {
                    targets.Add(monster.index);
                }
            }
            var parameter = new DataAttackMonsterParameter
            {
                damage_type = conf.damage_type,
                atk = conf.atk,
                board_cell_type = conf.board_cell_type,
                min_damage = conf.min_damage,
                max_damage = conf.max_damage,
            };
            SkillUtil.CalcMonsterListAttacks(damages, board, battle, parameter, card.Atk, targets);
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
    /// Heals the living player, reckoned by SkillUtil; it has no effect at full hp.
    /// </summary>
    public class SkillHealResult : SkillCastResult
    {
        private readonly ConfSkillEffectHealPlayer conf;
        private readonly DataFightCard card;
        private long heal;

        public SkillHealResult(ConfSkillEffectHealPlayer conf, DataFightCard card)
        {
            this.conf = conf;
            this.card = card;
        }

        public override void Prepare(IRandomGenerator random, DataBoard board, DataFightPlayer player, DataDungeonState state, DataCell trigger)
        {
            bool hurt = player.hp > 0 && player.hp < player.hpMax;
            heal = hurt ? SkillUtil.CalcPlayerHeal(player, card, board, conf.value, conf.heal_type, conf.heal_cell_type) : 0;
        }

        public override bool HasEffect
        {
            get { return heal > 0; }
        }

        public override void TakeEffect(Coordinator coordinator)
        {
            coordinator.ShowFloatInfo(Locale.L("fight.info.skill.heal", coordinator.HealPlayer(heal)));
        }
    }
}
