/*
 * Holds the card shown on a card view screen together with its level-up state, which can be
 * simulated locally and committed to the server in batches. In simulate mode, TryCommitLevelUp
 * adds each level's cost to LevelUpHasCost and returns a card one level above card, and
 * GetRoleMoney subtracts the pending cost. Update starts DoCommitLevelUpIfNeed when cost is
 * pending and more than 5 seconds have passed since the last level-up or commit. The commit takes
 * the server's upgraded card, or on failure rolls back to the last server card; it then clears the
 * pending totals and raises OnCardViewNeedRefresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.Unity;

namespace Dravonix.Unity
{
    /// <summary>
    /// 载入卡面UI的ViewModel
    /// Card ViewModel, also keeps level up state.
    /// </summary>
    public class CommandCardViewAndCultivate : IUIElemCmd
    {

        public Action OnCardViewNeedRefresh;

        public DataCard card;

        /// <summary>
        /// The last card state confirmed by the server; a failed commit restores card to it.
        /// </summary>
        public DataCard upgradedLastServerSrcCard;
        public DataCard upgradedLastCard;
        /// <summary>
        /// The card as it was before the latest successful commit, or card itself after a failed
        /// one.
        /// </summary>
        public DataCard backCard;

        public int LevelUpCost { get; set; }

        public int EvolveCost { get; set; }

        public int EquipEvolveCost { get; set; }

        public DataItem EvolveRelatedSoulStone { get; set; }

        public long NextCardSerial { get; set; }

        public long BeforeCardSerial { get; set; }   

        public bool ClientSimulateLevelUp { get; set; }
        /// <summary>
        /// Money spent on simulated level-ups that has not yet been sent, with LevelUpCount
        /// counting those level-ups; both reset after every finished commit.
        /// </summary>
        public int LevelUpHasCost { get; set; }
        public int LevelUpCount { get; set; }

        public bool needShowUpgradeProcess;
        /// <summary>
        /// True while a commit is in flight; Update and TryCommitLevelUp do nothing meanwhile, so
        /// Update starts no second commit.
        /// </summary>
        public bool CommittingLevelUp { get; set; }

        public List<long> cardSerialList;

		private GameData data;

		/// <summary>
		/// The time of the last simulated level-up, commit start or successful commit; the 5-second
		/// check in Update measures from it.
		/// </summary>
		private DateTime lastCommitLevelUpTime;
        private Co.Breaker commitBreaker;

        public string title;

		public CommandCardViewAndCultivate(DataCard card, List<long> cardSerialList, string title = null)
        {
            this.card = card;

            upgradedLastCard = card;
            upgradedLastServerSrcCard = card;
            backCard = card;

            this.cardSerialList = cardSerialList;

            this.title = title;

			data = Bean<GameData>.Instance;
        }

        /// <summary>
        /// Switching modes clears any pending simulated cost, which is then never committed.
        /// </summary>
        public void SetLevelUpMode(bool clientSimulate)
        {
            this.ClientSimulateLevelUp = clientSimulate;

            ResetSimulateData();
        }

        public void ResetSimulateData()
        {
			LevelUpHasCost = 0;
            LevelUpCount = 0;
			lastCommitLevelUpTime = default(DateTime);
        }
        

        public void Update()
        {


            if (CommittingLevelUp)
            {
                return;
            }


            // A commit starts only when cost is pending and more than 5 seconds have passed. Each
            // TryCommitLevelUp moves lastCommitLevelUpTime forward, so a steady stream of
            // level-ups keeps delaying the commit.
            if (LevelUpHasCost > 0)
            {
				// 客户端累计到一定程度则提交
				if ((Bean<TimeMan>.Instance.CurTimeDate () - lastCommitLevelUpTime).TotalSeconds > 5d) {
                    // 必须在这里设置，因为这是判断提交是否超时
                    // 也必须在外部，再协程提交前就更新提交时间，否则会由于协程的重复启动造成无限提交
					lastCommitLevelUpTime = Bean<TimeMan>.Instance.CurTimeDate ();
					// 启动客户端强化到服务器的提交协程
					Co.Start (DoCommitLevelUpIfNeed ());
				}
            }

        }



        public void BroadCastChangeEvent()
        {
            if (OnCardViewNeedRefresh != null)
            {
                OnCardViewNeedRefresh();
            }
        }



        /// <summary>
        /// In simulate mode, records moneyCost and returns a new DataCard at card.lv + 1 with exp 0
        /// and the same evolve and equipment values. card itself stays unchanged until a commit.
        /// Returns null outside simulate mode or while a commit runs.
        /// </summary>
        public DataCard TryCommitLevelUp(int moneyCost)
        {
			if (CommittingLevelUp)
            {
				return null;
			}

			if (ClientSimulateLevelUp)
            {
                LevelUpHasCost += moneyCost;
                LevelUpCount ++;
				lastCommitLevelUpTime = Bean<TimeMan>.Instance.CurTimeDate();

				// we use the simulated level, a virtual card here
				return new DataCard (card.serial, card.id, card.lv + 1, 0, card.card_evolve, card.card_equipe_slot1, card.card_equipe_slot2, card.card_equipe_slot3, card.card_equipe_slot4);
			} 

			return null;
        }

		/// <summary>
		/// Sends the pending cost and count in one upgrade request and waits for it; result stays
		/// null unless the callback ran. On rejection or no result, card reverts to
		/// upgradedLastServerSrcCard and the simulated levels are discarded. On success, the
		/// server's upgraded card becomes both card and the new server baseline.
		/// </summary>
		public IEnumerator DoCommitLevelUpIfNeed()
        {
            if (ClientSimulateLevelUp)
            {
                if (LevelUpHasCost > 0)
                {
                    CommittingLevelUp = true;

                    TaskCardUpgrade.Result result = null;
                    var commitResult = Bean<CardMan>.Instance.CommitUpgradeCard(card.serial, LevelUpHasCost, LevelUpCount,
                        (TaskCardUpgrade.Result x) =>
                            {
                                result = x;
                            }
                    );

                    yield return commitResult.Wait();

					if (!commitResult.Result.IsAccpeted || result == null) {
						card = upgradedLastServerSrcCard;
                        backCard = card;
						ResetSimulateData();
						BroadCastChangeEvent();
					} else {
                        backCard = card;
						card = result.upgraded;
						upgradedLastServerSrcCard = result.upgraded;
                        //提交和后端结果正常，重置提交强化钱币
                        ResetSimulateData();
                        //成功提交，通知外界数据变更。
                        BroadCastChangeEvent();
						//成功提交，重置超时提交时间戳
						lastCommitLevelUpTime = Bean<TimeMan>.Instance.CurTimeDate();
					}

                    CommittingLevelUp = false;
                }
            }
        }

        /// <summary>
        /// 获得角色当前钱币
        /// </summary>
        public int GetRoleMoney()
        {
            // Example: 1000 money with 300 pending simulated cost gives 700.
            return data.net.role.money - (ClientSimulateLevelUp ? LevelUpHasCost : 0);
        }

        /// <summary>
        /// 获得升级到下一级所需要的钱币
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeCost()
        {
            if (ClientSimulateLevelUp)
            {
                if (card.lv >= data.net.role.LevelMax)
                {
                    return 0;
                }

                // The cost is the exp needed for the next level minus the exp already in this
                // level, floored at 0. For example, level_exp_values[card.lv] of 500 with
                // exp_in_current_lv of 120 gives 380. Cards at or above the role's LevelMax cost
                // 0.
                int cost = -card.exp_in_current_lv;
                var lvExpList = Config.Get<ConfExpType>(card.Conf.exp_type_id).level_exp_values;
                cost += lvExpList[card.lv];

                if (cost < 0)
                {
                    return 0;
                }
                else
                {
                    return cost;
                }
            }
            else
            {
                return data.net.card.GetUpgradeCost(card.serial);
            }
        }

        /// <summary>
		/// 是否能够提升卡牌。
		/// </summary>
		/// <returns><c>true</c> if this instance can upgrade card the specified baseCardSerial; otherwise, <c>false</c>.</returns>
		/// <param name="baseCardSerial">Base card serial.</param>
		public Result CanUpgradeCard(long baseCardSerial)
        {
            // Checks in order that the serial exists, that the current card is not at max level,
            // and that LevelUpCost fits within money minus the pending cost.
            if (ClientSimulateLevelUp)
            {
                if (data.net.card.HasCard(baseCardSerial) == false)
                {
    				return Result.CardSerialNotExist;
    			}

    			if (card.IsMaxLevel == true)
                {
                    return Result.CardLevelUpHasReachedMaxLevel;
				}

				if (LevelUpCost > GetRoleMoney())
                {
					return Result.CardLevelUpNotEnoughMoney;
				}

                return Result.Success;
            }
            else
            {
                return Bean<CardMan>.Instance.CanUpgradeCard(card.serial);
            }
        }

        public void PushToStack()
        {
        }
        public void PopFromStack()
        {
        }
        /// <summary>
        /// Hides the main menu's top and bottom while this view is active; OnInactive shows them
        /// again.
        /// </summary>
        public void OnActive()
        {
            Bean<SceneMainMenu>.Instance.HideTopAndBottom();
        }
        public void OnInactive()
        {
            
            Bean<SceneMainMenu>.Instance.ShowTopAndBottom();
        }

        public bool SaveBeforePopFromStack()
        {
            return true;
        }
    
    }

}
