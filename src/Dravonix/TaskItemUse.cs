/*
 * Uses an inventory item, possibly several times, and reports what the uses yield. Online, one
 * ItemUse carries the item id, the chosen bonus index and the count, and every reward field of the
 * reply is copied. Offline, each of count passes adds the item's gift bonuses or special value
 * into one running Result through LocalApplyBonus. In that case count in the Result becomes the
 * remaining stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskItemUse : DravonixNetworkTaskBase
    {
	    private readonly DataItem item;
	    private readonly int chooseIndex;
	    private readonly int count;

	    /// <summary>
	    /// count defaults to 1. chooseIndex is matched against bonus ids and is read only for
	    /// choose-type gifts offline.
	    /// </summary>
	    public TaskItemUse(DataItem item, int chooseIndex, int count = 1)
	    {
		    this.item = item;
		    this.chooseIndex = chooseIndex;
		    this.count = count;
	    }

        public class Result
        {
            public int itemid;
            public int count;
			public int money;
			public int cash;
			public int friendpoint;
			public int exp;
			public int sp;
			public int vip;
			public readonly List<DataCard> cards = new List<DataCard>();
			public readonly List<DataItem> items = new List<DataItem>();
        }

        public override void LocalDebugRun()
        {
			// The offline count is what remains: 5 held minus 2 used gives 3.
			var result = new Result
			{
				itemid = item.id,
				count = item.count - count,
			};
			// Every pass repeats the whole bonus handling, so totals scale with count: two uses of
			// a special item worth 50 cash give cash 100.
			for(var i=0; i<count; i++)
			{
				// The gift and special checks are independent, and a config matching neither adds
				// nothing for that pass.
				if (item.Conf is ConfGiftItem)
				{
					var confGiftItem = item.Conf as ConfGiftItem;
					switch (confGiftItem.gift_item_type)
					{
						case ConfGiftItem.GiftType.GIFT_ITEM_CHOOSE://per use only choose one
							// First throws when no bonus has an id equal to chooseIndex.
							LocalApplyBonus(confGiftItem.gift_item_bonuses.First(x => x.id == chooseIndex), result, confGiftItem);
							break;
						case ConfGiftItem.GiftType.GIFT_ITEM_RANDOM://choose one at random
							// An index is drawn with Rand.RandomInt from 0 and the bonus count,
							// fresh for each use.
							LocalApplyBonus(confGiftItem.gift_item_bonuses[Rand.RandomInt(0, confGiftItem.gift_item_bonuses.Length)], result, confGiftItem);
							break;
						case ConfGiftItem.GiftType.GIFT_ITEM_NORMAL://get full
							foreach (var confGiftBonus in confGiftItem.gift_item_bonuses)
							{
								LocalApplyBonus(confGiftBonus, result, confGiftItem);
							}
							break;
						default:
							// An unknown gift type logs a warning and adds nothing, and the loop
							// goes on.
							LogMan.Warning("Unknown bonus type: " + confGiftItem.gift_item_type + " in ConfGiftItem#" + confGiftItem.itemid);
							break;
					}
				}

				if (item.Conf is ConfSpecialItem)
				{
					var confSpecialItem = item.Conf as ConfSpecialItem;
					// A special item adds its single value to one field per use. A key that
					// matches no case is skipped without a warning.
					switch (confSpecialItem.special_item_key)
					{
						case ConfSpecialItem.Type.SPECIAL_ITEM_CASH:
							result.cash += confSpecialItem.special_item_value;
							break;
						case ConfSpecialItem.Type.SPECIAL_ITEM_EXP:
							result.exp += confSpecialItem.special_item_value;
							break;
						case ConfSpecialItem.Type.SPECIAL_ITEM_FRIENDPOINT:
							result.friendpoint += confSpecialItem.special_item_value;
							break;
						case ConfSpecialItem.Type.SPECIAL_ITEM_MONEY:
							result.money += confSpecialItem.special_item_value;
							break;
						case ConfSpecialItem.Type.SPECIAL_ITEM_SPIRIT:
							result.sp += confSpecialItem.special_item_value;
							break;
						case ConfSpecialItem.Type.SPECIAL_ITEM_VIPEXP:
							result.vip += confSpecialItem.special_item_value;
							break;
					}
				}
			}
            SetFinishAccept(result);
        }
		
		/// <summary>
		/// This static helper serves all three gift types and only appends to result or logs.
		/// </summary>
		static void LocalApplyBonus(ConfGiftItem.Bonus confGiftBonus, Result result, ConfGiftItem gi)
		{
			switch (confGiftBonus.gift_item_bonus_type)
			{
				case BonusType.GIFT_ITEM_BONUS_CARD:
					// Each card bonus adds count separate cards at the configured level, each
					// taking the next local card serial. Starting from 100 with count 3, it gives
					// serials 100, 101 and 102 and leaves the counter at 103.
					for (int i=0; i<confGiftBonus.count; i++)
						result.cards.Add(new DataCard(Bean<GameData>.Instance.net.card.nextserial++, confGiftBonus.bonusid, confGiftBonus.card_level, 0, 0, 0, 0, 0, 0));
					break;
				case BonusType.GIFT_ITEM_BONUS_ITEM:
					// An item bonus adds one DataItem holding the whole count. Repeated uses add
					// separate entries for the same id.
					result.items.Add(new DataItem(confGiftBonus.bonusid, confGiftBonus.count));
					break;
				default:
					LogMan.Warning("Unknown bouns type: " + confGiftBonus.gift_item_bonus_type + " in Bonus#" + confGiftBonus.bonusid + " of ConfGiftItem#" + gi.itemid);
					break;
			}
		}

        protected override void RemoteTaskBegin()
        {
			BeginCommit(TransactionType.ITEM_USE);
            Send(new ItemUse
			{
			    itemid = item.id,
			    choose_index = chooseIndex,
			    count = count
			});
			EndCommit();
        }

        protected void OnItemUse_Re(ItemUse_Re re)
        {
			// Here count is the reply's count, and sp comes from the reply's spirit field.
			var result = new Result();
			result.itemid = re.itemid;
			result.count = re.count;
			result.cash = re.cash;
			result.exp = re.exp;
			result.friendpoint = re.friendpoint;
			result.money = re.money;
			result.sp = re.spirit;
			result.vip = re.vip;
			foreach (var c in re.cards)
			{
				result.cards.Add(NetDataUtil.ToCard(c));
			}
			foreach (var i in re.items)
			{
				result.items.Add(NetDataUtil.ToItem(i));
			}
			SetFinishAccept(result);
        }
    }
}
