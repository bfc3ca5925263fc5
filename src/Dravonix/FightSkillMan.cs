/*
 * Checks, lists targets for and casts the skill of a card in the player's card list, and reports
 * casts through two events. CanCastSkill runs its checks in a fixed order and returns the first
 * failure, and the overload taking a position adds a cell check on top. CastSkill does not run
 * those checks itself: it casts, prepares and applies the effect, then starts the cooldown and
 * counts the use.
 */
using System;

namespace Dravonix
{
    public class FightSkillMan: FightGameMan
    {
        public event Action<VisualEffect> OnPlayVisualEffect;

        public event Action<int, ConfCardSkill, DataCellPos> OnCastSkill;

        // skill control
        public bool HasSkill(int cardIndex)
        {
            var cards = PlayerMan.player.cardList;
            return (cardIndex >= 0) && (cardIndex < cards.Count) &&
                   (cards[cardIndex] != null) && (cards[cardIndex].CardSkill != null);
        }

        /// <summary>
        /// A missing dungeon or dungeon config counts as disabled.
        /// </summary>
        public bool IsSkillDiabled()
        {
            if (this.DungeonMan.dungeon == null || this.DungeonMan.dungeon.ConfDungeon == null)
            {
                return true;
            }

            var dungeon = this.DungeonMan.dungeon.ConfDungeon;
            return dungeon.disable_skill;
        }

        /// <summary>
        /// False when the player has no property change map.
        /// </summary>
        public bool IsSkillCdStopped()
        {
            var map = PlayerMan.GetPlayerPropertyChangeMap();
            return ((map != null) && map.switches.StopSkillCd);
        }

        // cast skill checks
        public Result CanCastSkill(int cardIndex)
        {
            if (!HasSkill(cardIndex))
            {
                return Result.CastFail_NoSkill;
            }

            if (IsSkillDiabled())
            {
                return Result.CastFail_SkillDiabled;
            }

            DataFightCard card = PlayerMan.player.cardList[cardIndex];

            if (card == null)
            {
                return Result.CastFail_NoCard;
            }

            // This check comes before the count and cooldown checks, so a card still cooling down
            // while cooldowns are stopped reports CdStopped rather than CountEmpty or WaitCd.
            if (!card.IsCardSkillReady() && IsSkillCdStopped())
            {
                return Result.CastFail_CdStopped;
            }

            if (!card.SkillHasCountLeft())
            {
                return Result.CastFail_CountEmpty;
            }

            if (!card.IsCardSkillReady())
            {
                return Result.CastFail_WaitCd;
            }

            // Reached only once the card is ready, so a card on cooldown reports WaitCd even if
            // casting would do nothing.
            if (!card.SkillHasAnyEffect(PlayerMan.player, BoardMan.board, this.DungeonMan.state))
            {
                return Result.CastFail_Ready_NoEffect;
            }

            // Checked last, so any card-side failure is reported ahead of the dungeon's finished
            // state.
            if (this.DungeonMan.IsFinishedOrKilled())
            {
                return Result.CastFail_DungeonFinishedOrKilled;
            }

            return Result.Success;
        }

        public Result CanCastSkill(int cardIndex, DataCellPos pos)
        {
            Result basicCheckResult = CanCastSkill(cardIndex);
            if (basicCheckResult != Result.Success)
            {
                return basicCheckResult;
            }

            DataFightCard card = PlayerMan.player.cardList[cardIndex];

            if (card == null)
            {
                return Result.CastFail_NoCard;
            }

            // CanCastOnCell decides whether pos is a valid target on the current board.
            ConfSkillEffect skillEffect = card.SkillEffect;
            if (!skillEffect.CanCastOnCell(BoardMan.board, pos))
            {
                return Result.CastFail_BadCellPos;
            }

            return Result.Success;
        }

        /// <summary>
        /// Unlike the methods guarded by HasSkill, this indexes cardList directly, so cardIndex
        /// must be in range. Skills that need no board selection get every cell, and the others get
        /// the cells matching the effect's select type and state.
        /// </summary>
        public DataCellPosSet GetSkillPosSet(int cardIndex)
        {
            DataFightCard card = PlayerMan.player.cardList[cardIndex];
            if (card == null)
            {
                return DataCellPosSet.Empty;
            }

            ConfSkillEffect skillEffect = card.SkillEffect;
            if (skillEffect == null)
            {
                return DataCellPosSet.Empty;
            }

            if (skillEffect.NeedSelectBoard)
            {
                return BoardMan.board.Filter(DataCellPosSet.All, skillEffect.select_cell_type, skillEffect.select_cell_state);
            }

            return DataCellPosSet.All;
        }

        public bool IsCardSkillReady(int cardIndex)
        {
            if (HasSkill(cardIndex))
            {
                DataFightCard card = PlayerMan.player.cardList[cardIndex];
                return card.IsCardSkillReady();
            }

            return false;
        }

        public void CastSkill(int cardIndex, DataCellPos cellPos)
        {
            if (HasSkill(cardIndex))
            {
                DataFightCard card = PlayerMan.player.cardList[cardIndex];
                ConfCardSkill cardSkill = PlayerMan.player.cardList[cardIndex].CardSkill;
                ConfSkillEffect skillEffect = cardSkill.SkillEffect;
                // Prepare runs before HasEffect is read and before TakeEffect, handing the result
                // the random source, board, player and dungeon state.
                IEffectCastResult result = skillEffect.Cast(card, cellPos);
                result.Prepare(this.Random, this.BoardMan.board, this.PlayerMan.player, this.DungeonMan.state, default(DataCell));
                if (result.HasEffect)
                {
                    // Listeners hear about the visual effect and the cast before TakeEffect
                    // applies the changes.
                    ConfVisualEffect confVisualEffect = card.CardSkill.VisualEffect;
                    if (confVisualEffect != null)
                    {
                        NotifyPlayVisualEffect(result.GetVisualEffect(confVisualEffect, VisualEffect.Flag.PlayOnce));
                    }
                    NotifyCastSkill(cardIndex, cardSkill, cellPos);
                    result.TakeEffect(this.Coordinator);
                }

                // The cooldown and cast count advance even when the effect did nothing.
                card.BeginNormalCd();
                card.castCount++;
                // Checked after the increment, so the notice appears on the cast that uses up the
                // last charge.
                if (!card.SkillHasCountLeft())
                {
                    this.Coordinator.ShowFloatInfo(Locale.L("fight.skill.into.empty"));
                }
            }
        }

        public ConfCardSkill GetCardSkillByIndex(int cardIndex)
        {
            if (HasSkill(cardIndex))
            {
                return PlayerMan.player.cardList[cardIndex].CardSkill;
            }

            return null;
        }

        public ConfSkillEffect GetSkillEffectByIndex(int cardIndex)
        {
            if (HasSkill(cardIndex))
            {
                return PlayerMan.player.cardList[cardIndex].SkillEffect;
            }

            return null;
        }

        /// <summary>
        /// Raised only when at least one handler is attached; the same holds for NotifyCastSkill.
        /// </summary>
        protected void NotifyPlayVisualEffect(VisualEffect effect)
        {
            if (OnPlayVisualEffect != null)
            {
                OnPlayVisualEffect(effect);
            }
        }

        protected void NotifyCastSkill(int cardIndex, ConfCardSkill skill, DataCellPos pos)
        {
            if (OnCastSkill != null)
            {
                OnCastSkill(cardIndex, skill, pos);
            }
        }
    }
}
