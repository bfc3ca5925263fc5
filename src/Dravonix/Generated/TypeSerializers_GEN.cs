/*
 * Binary round-tripping for config rows and saved game state over BinaryReader and BinaryWriter.
 * Each type has a static class with a Read and a matching Write. Composite types call their nested
 * types' serializers, so one DataNet or DataLocalFight read descends through role, cards, items,
 * friends and fight data in a fixed order. Enums travel as Int32 casts, Int64 fields take eight
 * bytes, strings are length-prefixed, DateTime goes through ToBinary, and ConfCondition is picked
 * by a type-name string. The only link between calls is the stream position.
 */
using System.Collections.Generic;
using System.IO;
using Dravonix;

namespace Dravonix.Generated
{
	// Per-type serializers: a presence flag, then the fields in declaration order, base class
	// fields first; a list or table is a presence flag, a count and its entries. Read and Write
	// must stay in step, since the stream holds no field names.

	public class ConfBoardSerializer
	{
		/// <summary>
		/// A present board takes 9 bytes: flag 1, id 4, drop_types 4. A null board is a single
		/// false byte and nothing after it is read.
		/// </summary>
		public static ConfBoard Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBoard d = new ConfBoard();
			d.id = o.ReadInt32();
			// The int is cast to CellType with no range check, so an unknown number comes back as
			// an undefined enum value instead of failing.
			d.drop_types = (CellType)o.ReadInt32();
			return d;
		}

		/// <summary>
		/// Must write the same fields in the same order Read takes them: id, then drop_types.
		/// </summary>
		public static void Write(BinaryWriter o, ConfBoard d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.drop_types);
		}
	}

	public class ConfBuffSerializer
	{
		/// <summary>
		/// name is optional: a false flag leaves it null, a true flag is followed by a
		/// length-prefixed string. Example: the name Fury adds 1 + 1 + 4 bytes, for the flag, the
		/// one-byte length and four UTF-8 bytes.
		/// </summary>
		public static ConfBuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuff d = new ConfBuff();
			d.id = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.cooldown = o.ReadInt32();
			d.rounds = o.ReadInt32();
			d.effect = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			// The flag lets a null name come back as null; no string bytes follow a false flag.
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.cooldown);
			o.Write(d.rounds);
			o.Write(d.effect);
		}
	}

	public class ConfBuffEffectAttackSerializer
	{
		/// <summary>
		/// attack is a nested DataAttackMonsterParameter whose reader consumes its own presence
		/// flag and 32 bytes of fields before target_all is read.
		/// </summary>
		public static ConfBuffEffectAttack Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectAttack d = new ConfBuffEffectAttack();
			d.id = o.ReadInt32();
			d.attack = DataAttackMonsterParameterSerializer.Read(o);
			d.target_all = o.ReadBoolean();
			return d;
		}

		/// <summary>
		/// target_all must follow the whole nested attack block, exactly as Read expects.
		/// </summary>
		public static void Write(BinaryWriter o, ConfBuffEffectAttack d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataAttackMonsterParameterSerializer.Write(o, d.attack);
			o.Write(d.target_all);
		}
	}

	public class ConfBuffEffectAttackPlayerSerializer
	{
		/// <summary>
		/// Same shape as the monster version but with DataAttackParameter, which has no min_damage
		/// or max_damage. The two nested readers are not interchangeable: 17 bytes against 33 when
		/// present.
		/// </summary>
		public static ConfBuffEffectAttackPlayer Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectAttackPlayer d = new ConfBuffEffectAttackPlayer();
			d.id = o.ReadInt32();
			d.attack = DataAttackParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectAttackPlayer d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataAttackParameterSerializer.Write(o, d.attack);
		}
	}

	public class ConfBuffEffectBoardChangeCellSerializer
	{
		/// <summary>
		/// cells is a nested DataBoardChangeParameter, 25 bytes when present: a flag and six Int32
		/// fields.
		/// </summary>
		public static ConfBuffEffectBoardChangeCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectBoardChangeCell d = new ConfBuffEffectBoardChangeCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectBoardChangeCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfBuffEffectBoardChangeSelectedCellSerializer
	{
		/// <summary>
		/// Same layout as the change-cell effect: id, then a nested board change block. The bytes
		/// carry no kind, so the reader chosen for a table decides the row type.
		/// </summary>
		public static ConfBuffEffectBoardChangeSelectedCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectBoardChangeSelectedCell d = new ConfBuffEffectBoardChangeSelectedCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectBoardChangeSelectedCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfBuffEffectBoardRemoveCellSerializer
	{
		/// <summary>
		/// Same id-and-cells layout; only the table being read decides that the rows become
		/// ConfBuffEffectBoardRemoveCell.
		/// </summary>
		public static ConfBuffEffectBoardRemoveCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectBoardRemoveCell d = new ConfBuffEffectBoardRemoveCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectBoardRemoveCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfBuffEffectBoardSetCellSerializer
	{
		/// <summary>
		/// Same id-and-cells layout as the other board buff effects.
		/// </summary>
		public static ConfBuffEffectBoardSetCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectBoardSetCell d = new ConfBuffEffectBoardSetCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectBoardSetCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfBuffEffectChangeCellStoreSerializer
	{
		/// <summary>
		/// Two Int32 fields after the flag, 9 bytes when present.
		/// </summary>
		public static ConfBuffEffectChangeCellStore Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectChangeCellStore d = new ConfBuffEffectChangeCellStore();
			d.id = o.ReadInt32();
			d.size = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectChangeCellStore d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.size);
		}
	}

	public class ConfBuffEffectChangeCellWeightSerializer
	{
		/// <summary>
		/// cell_type and cell_state are enums stored as Int32: 17 bytes when present.
		/// </summary>
		public static ConfBuffEffectChangeCellWeight Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectChangeCellWeight d = new ConfBuffEffectChangeCellWeight();
			d.id = o.ReadInt32();
			d.cell_type = (CellType)o.ReadInt32();
			d.cell_state = (CellState)o.ReadInt32();
			d.weight = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectChangeCellWeight d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.cell_type);
			o.Write((int)d.cell_state);
			o.Write(d.weight);
		}
	}

	public class ConfBuffEffectChangePropertySerializer
	{
		/// <summary>
		/// The order is property, cell_type, value; each is Int32, so a swap would not change the
		/// size and would go unnoticed.
		/// </summary>
		public static ConfBuffEffectChangeProperty Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectChangeProperty d = new ConfBuffEffectChangeProperty();
			d.id = o.ReadInt32();
			d.property = (PropertyChangeType)o.ReadInt32();
			d.cell_type = (CellType)o.ReadInt32();
			d.value = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectChangeProperty d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.property);
			o.Write((int)d.cell_type);
			o.Write(d.value);
		}
	}

	public class ConfBuffEffectCombineEffectSerializer
	{
		/// <summary>
		/// effects is an array: a false flag gives null, otherwise a count and that many entries.
		/// Each entry has its own flag, so null entries inside the array survive. A count of 0
		/// gives an empty array, not null.
		/// </summary>
		public static ConfBuffEffectCombineEffect Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectCombineEffect d = new ConfBuffEffectCombineEffect();
			d.id = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.effects = new ConfBuffEffectCombineEffect.EffectAndCondition[count];
				for (int i = 0; i < count; i++)
					d.effects[i] = ConfBuffEffectCombineEffect_EffectAndConditionSerializer.Read(o);
			}
			else
			{
				d.effects = null;
			}
			return d;
		}

		/// <summary>
		/// Length goes before the entries, and Read takes that count to know how many entries
		/// follow.
		/// </summary>
		public static void Write(BinaryWriter o, ConfBuffEffectCombineEffect d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.effects != null);
			if (d.effects != null)
			{
				o.Write(d.effects.Length);
				foreach (ConfBuffEffectCombineEffect.EffectAndCondition v in d.effects)
					ConfBuffEffectCombineEffect_EffectAndConditionSerializer.Write(o, v);
			}
		}
	}

	public class ConfBuffEffectDisableAttackSerializer
	{
		/// <summary>
		/// The disabled cell type is the only field after id.
		/// </summary>
		public static ConfBuffEffectDisableAttack Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectDisableAttack d = new ConfBuffEffectDisableAttack();
			d.id = o.ReadInt32();
			d.cell_type = (CellType)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectDisableAttack d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.cell_type);
		}
	}

	public class ConfBuffEffectDisableDropSerializer
	{
		/// <summary>
		/// Only the id is stored: 5 bytes when present.
		/// </summary>
		public static ConfBuffEffectDisableDrop Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectDisableDrop d = new ConfBuffEffectDisableDrop();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectDisableDrop d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfBuffEffectHealPlayerSerializer
	{
		/// <summary>
		/// value is Int64 among Int32 fields: flag 1 + id 4 + heal_type 4 + value 8 +
		/// heal_cell_type 4 = 21 bytes.
		/// </summary>
		public static ConfBuffEffectHealPlayer Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectHealPlayer d = new ConfBuffEffectHealPlayer();
			d.id = o.ReadInt32();
			d.heal_type = (SkillHealType)o.ReadInt32();
			d.value = o.ReadInt64();
			d.heal_cell_type = (CellType)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectHealPlayer d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.heal_type);
			o.Write(d.value);
			o.Write((int)d.heal_cell_type);
		}
	}

	public class ConfBuffEffectPreventDeathSerializer
	{
		/// <summary>
		/// Only the id is stored, like the other effects that carry no parameters.
		/// </summary>
		public static ConfBuffEffectPreventDeath Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectPreventDeath d = new ConfBuffEffectPreventDeath();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectPreventDeath d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfBuffEffectStopSkillCdSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfBuffEffectStopSkillCd Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectStopSkillCd d = new ConfBuffEffectStopSkillCd();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectStopSkillCd d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfBuffEffectTranscolorSerializer
	{
		/// <summary>
		/// remove_type and card_type are both CellType. Swapping them here or in Write would
		/// exchange their meanings with no size change.
		/// </summary>
		public static ConfBuffEffectTranscolor Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectTranscolor d = new ConfBuffEffectTranscolor();
			d.id = o.ReadInt32();
			d.remove_type = (CellType)o.ReadInt32();
			d.card_type = (CellType)o.ReadInt32();
			d.rate = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectTranscolor d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.remove_type);
			o.Write((int)d.card_type);
			o.Write(d.rate);
		}
	}

	public class ConfCardSerializer
	{
		/// <summary>
		/// Two optional strings, name and icon, then fixed-size fields. With both strings null a
		/// card takes 55 bytes: 1 + 4 + 1 + 1 + 4 + 4 + 8 + 8 + 8 + 4 + 4 + 4 + 4.
		/// </summary>
		public static ConfCard Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfCard d = new ConfCard();
			d.id = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.icon = (o.ReadBoolean() ? o.ReadString() : null);
			d.star = o.ReadInt32();
			// type is the same CellType enum used for board cells.
			d.type = (CellType)o.ReadInt32();
			d.atk = o.ReadInt64();
			d.hp = o.ReadInt64();
			d.heal = o.ReadInt64();
			d.skill = o.ReadInt32();
			d.exp_type_id = o.ReadInt32();
			d.suite = o.ReadInt32();
			d.leader_skill = o.ReadInt32();
			return d;
		}

		/// <summary>
		/// atk, hp and heal are written as Int64 and must stay Int64 to match Read.
		/// </summary>
		public static void Write(BinaryWriter o, ConfCard d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.icon != null);
			if (d.icon != null)
				o.Write(d.icon);
			o.Write(d.star);
			o.Write((int)d.type);
			o.Write(d.atk);
			o.Write(d.hp);
			o.Write(d.heal);
			o.Write(d.skill);
			o.Write(d.exp_type_id);
			o.Write(d.suite);
			o.Write(d.leader_skill);
		}
	}

	public class ConfCardEvolveSerializer
	{
		/// <summary>
		/// Only star is stored; this row has no id field.
		/// </summary>
		public static ConfCardEvolve Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfCardEvolve d = new ConfCardEvolve();
			d.star = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfCardEvolve d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.star);
		}
	}

	public class ConfCardSkillSerializer
	{
		/// <summary>
		/// One optional name, then four Int32 fields ending with visual_effect.
		/// </summary>
		public static ConfCardSkill Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfCardSkill d = new ConfCardSkill();
			d.id = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.skill_effect = o.ReadInt32();
			d.cd = o.ReadInt32();
			d.count = o.ReadInt32();
			d.visual_effect = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfCardSkill d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.skill_effect);
			o.Write(d.cd);
			o.Write(d.count);
			o.Write(d.visual_effect);
		}
	}

	public class ConfCardStandardGrowSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfCardStandardGrow Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfCardStandardGrow d = new ConfCardStandardGrow();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfCardStandardGrow d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfFightConversationSerializer
	{
		/// <summary>
		/// trigger_type uses the enum nested in ConfFightConversation, and repeat is a single byte.
		/// sentences is an int array with the usual flag and count.
		/// </summary>
		public static ConfFightConversation Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfFightConversation d = new ConfFightConversation();
			d.id = o.ReadInt32();
			d.trigger_type = (ConfFightConversation.FightConversationTrigger)o.ReadInt32();
			d.trigger_id = o.ReadInt32();
			d.repeat = o.ReadBoolean();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				// Example: sentences 7 and 9 are stored as flag true, count 2, then 7 and 9.
				d.sentences = new int[count];
				for (int i = 0; i < count; i++)
					d.sentences[i] = o.ReadInt32();
			}
			else
			{
				d.sentences = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfFightConversation d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.trigger_type);
			o.Write(d.trigger_id);
			o.Write(d.repeat);
			o.Write(d.sentences != null);
			if (d.sentences != null)
			{
				o.Write(d.sentences.Length);
				foreach (int v in d.sentences)
					o.Write(v);
			}
		}
	}

	public class ConfGallerySerializer
	{
		/// <summary>
		/// Three optional strings, then the members array, then seven Int32 reward fields. members
		/// must keep its slot between the strings and the rewards in both methods.
		/// </summary>
		public static ConfGallery Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfGallery d = new ConfGallery();
			d.id = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.desc = (o.ReadBoolean() ? o.ReadString() : null);
			d.icon = (o.ReadBoolean() ? o.ReadString() : null);
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.members = new int[count];
				for (int i = 0; i < count; i++)
					d.members[i] = o.ReadInt32();
			}
			else
			{
				d.members = null;
			}
			d.cash = o.ReadInt32();
			d.money = o.ReadInt32();
			d.friendpoint = o.ReadInt32();
			d.item_id = o.ReadInt32();
			d.item_count = o.ReadInt32();
			d.card_id = o.ReadInt32();
			d.card_level = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfGallery d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.desc != null);
			if (d.desc != null)
				o.Write(d.desc);
			o.Write(d.icon != null);
			if (d.icon != null)
				o.Write(d.icon);
			o.Write(d.members != null);
			if (d.members != null)
			{
				o.Write(d.members.Length);
				foreach (int v in d.members)
					o.Write(v);
			}
			o.Write(d.cash);
			o.Write(d.money);
			o.Write(d.friendpoint);
			o.Write(d.item_id);
			o.Write(d.item_count);
			o.Write(d.card_id);
			o.Write(d.card_level);
		}
	}

	public class ConfGiftItemSerializer
	{
		/// <summary>
		/// The first field is itemid, not id. The bag's choose dialog maps its combo index back to
		/// gift_item_bonuses, so entries must keep the order they were written in.
		/// </summary>
		public static ConfGiftItem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfGiftItem d = new ConfGiftItem();
			d.itemid = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.icon = (o.ReadBoolean() ? o.ReadString() : null);
			d.sell_money = o.ReadInt32();
			d.gift_item_type = (ConfGiftItem.GiftType)o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.gift_item_bonuses = new ConfGiftItem.Bonus[count];
				// Each bonus is read by ConfGiftItem_BonusSerializer with its own flag, so an
				// entry can come back null.
				for (int i = 0; i < count; i++)
					d.gift_item_bonuses[i] = ConfGiftItem_BonusSerializer.Read(o);
			}
			else
			{
				d.gift_item_bonuses = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfGiftItem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.itemid);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.icon != null);
			if (d.icon != null)
				o.Write(d.icon);
			o.Write(d.sell_money);
			o.Write((int)d.gift_item_type);
			o.Write(d.gift_item_bonuses != null);
			if (d.gift_item_bonuses != null)
			{
				o.Write(d.gift_item_bonuses.Length);
				foreach (ConfGiftItem.Bonus v in d.gift_item_bonuses)
					ConfGiftItem_BonusSerializer.Write(o, v);
			}
		}
	}

	public class ConfLeaderSkillSerializer
	{
		/// <summary>
		/// Two Int32 fields: id and the buff it refers to.
		/// </summary>
		public static ConfLeaderSkill Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfLeaderSkill d = new ConfLeaderSkill();
			d.id = o.ReadInt32();
			d.buff_id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfLeaderSkill d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.buff_id);
		}
	}

	public class ConfMonsterSerializer
	{
		/// <summary>
		/// hp, atk and def are Int64, cd is Int32, and action_policy is an int id stored as is.
		/// </summary>
		public static ConfMonster Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonster d = new ConfMonster();
			d.id = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.hp = o.ReadInt64();
			d.atk = o.ReadInt64();
			d.def = o.ReadInt64();
			d.cd = o.ReadInt32();
			d.type = (CellType)o.ReadInt32();
			d.action_policy = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonster d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.hp);
			o.Write(d.atk);
			o.Write(d.def);
			o.Write(d.cd);
			o.Write((int)d.type);
			o.Write(d.action_policy);
		}
	}

	public class ConfMonsterActionAddBuffSerializer
	{
		/// <summary>
		/// The buff to add is an int id.
		/// </summary>
		public static ConfMonsterActionAddBuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionAddBuff d = new ConfMonsterActionAddBuff();
			d.id = o.ReadInt32();
			d.buff = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionAddBuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.buff);
		}
	}

	public class ConfMonsterActionAddDebuffSerializer
	{
		/// <summary>
		/// debuff is an int id, followed by target_all as one byte.
		/// </summary>
		public static ConfMonsterActionAddDebuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionAddDebuff d = new ConfMonsterActionAddDebuff();
			d.id = o.ReadInt32();
			d.debuff = o.ReadInt32();
			d.target_all = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionAddDebuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.debuff);
			o.Write(d.target_all);
		}
	}

	public class ConfMonsterActionAttackSerializer
	{
		/// <summary>
		/// attack uses the shorter DataAttackParameter, not the monster parameter.
		/// </summary>
		public static ConfMonsterActionAttack Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionAttack d = new ConfMonsterActionAttack();
			d.id = o.ReadInt32();
			d.attack = DataAttackParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionAttack d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataAttackParameterSerializer.Write(o, d.attack);
		}
	}

	public class ConfMonsterActionBoardChangeCellSerializer
	{
		/// <summary>
		/// The cells block uses the shared board change parameter.
		/// </summary>
		public static ConfMonsterActionBoardChangeCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionBoardChangeCell d = new ConfMonsterActionBoardChangeCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionBoardChangeCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfMonsterActionBoardRemoveCellSerializer
	{
		/// <summary>
		/// Same id-and-cells layout as the other monster board actions.
		/// </summary>
		public static ConfMonsterActionBoardRemoveCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionBoardRemoveCell d = new ConfMonsterActionBoardRemoveCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionBoardRemoveCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfMonsterActionBoardSetCellSerializer
	{
		/// <summary>
		/// Same id-and-cells layout.
		/// </summary>
		public static ConfMonsterActionBoardSetCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionBoardSetCell d = new ConfMonsterActionBoardSetCell();
			d.id = o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionBoardSetCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfMonsterActionChangeModelSerializer
	{
		/// <summary>
		/// monster is an int id stored after id.
		/// </summary>
		public static ConfMonsterActionChangeModel Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionChangeModel d = new ConfMonsterActionChangeModel();
			d.id = o.ReadInt32();
			d.monster = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionChangeModel d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.monster);
		}
	}

	public class ConfMonsterActionCombineActionSerializer
	{
		/// <summary>
		/// actions holds ActionAndCondition entries; each carries a ConfCondition whose type name
		/// selects its reader.
		/// </summary>
		public static ConfMonsterActionCombineAction Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionCombineAction d = new ConfMonsterActionCombineAction();
			d.id = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.actions = new ConfMonsterActionCombineAction.ActionAndCondition[count];
				for (int i = 0; i < count; i++)
					d.actions[i] = ConfMonsterActionCombineAction_ActionAndConditionSerializer.Read(o);
			}
			else
			{
				d.actions = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionCombineAction d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.actions != null);
			if (d.actions != null)
			{
				o.Write(d.actions.Length);
				foreach (ConfMonsterActionCombineAction.ActionAndCondition v in d.actions)
					ConfMonsterActionCombineAction_ActionAndConditionSerializer.Write(o, v);
			}
		}
	}

	public class ConfMonsterActionHealMonsterSerializer
	{
		/// <summary>
		/// The buff heal layout plus target_all at the end: 22 bytes when present.
		/// </summary>
		public static ConfMonsterActionHealMonster Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionHealMonster d = new ConfMonsterActionHealMonster();
			d.id = o.ReadInt32();
			d.heal_type = (SkillHealType)o.ReadInt32();
			d.value = o.ReadInt64();
			d.heal_cell_type = (CellType)o.ReadInt32();
			d.target_all = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionHealMonster d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.heal_type);
			o.Write(d.value);
			o.Write((int)d.heal_cell_type);
			o.Write(d.target_all);
		}
	}

	public class ConfMonsterActionPolicySerializer
	{
		/// <summary>
		/// actions is a plain int array, unlike the combine action's entry objects.
		/// </summary>
		public static ConfMonsterActionPolicy Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionPolicy d = new ConfMonsterActionPolicy();
			d.id = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.actions = new int[count];
				for (int i = 0; i < count; i++)
					d.actions[i] = o.ReadInt32();
			}
			else
			{
				d.actions = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionPolicy d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.actions != null);
			if (d.actions != null)
			{
				o.Write(d.actions.Length);
				foreach (int v in d.actions)
					o.Write(v);
			}
		}
	}

	public class ConfMonsterActionRemoveBuffSerializer
	{
		public static ConfMonsterActionRemoveBuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// The buff to remove is an int id.
			ConfMonsterActionRemoveBuff d = new ConfMonsterActionRemoveBuff();
			d.id = o.ReadInt32();
			d.buff = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionRemoveBuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.buff);
		}
	}

	public class ConfMonsterActionRemoveDebuffSerializer
	{
		public static ConfMonsterActionRemoveDebuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// The debuff to remove is an int id.
			ConfMonsterActionRemoveDebuff d = new ConfMonsterActionRemoveDebuff();
			d.id = o.ReadInt32();
			d.debuff = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionRemoveDebuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.debuff);
		}
	}

	public class ConfMonsterActionSuicideSerializer
	{
		public static ConfMonsterActionSuicide Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// Only the id is stored.
			ConfMonsterActionSuicide d = new ConfMonsterActionSuicide();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionSuicide d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfMonsterActionWaitSerializer
	{
		public static ConfMonsterActionWait Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// Only the id is stored.
			ConfMonsterActionWait d = new ConfMonsterActionWait();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionWait d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfPurchaseMoneySerializer
	{
		public static ConfPurchaseMoney Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// The row is keyed by level, its only field.
			ConfPurchaseMoney d = new ConfPurchaseMoney();
			d.level = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfPurchaseMoney d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.level);
		}
	}

	public class ConfRaceSerializer
	{
		public static ConfRace Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// Only the id is stored.
			ConfRace d = new ConfRace();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfRace d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfRegionSerializer
	{
		/// <summary>
		/// dungeon_ids sits between type and name, so the optional string comes after the array and
		/// its count.
		/// </summary>
		public static ConfRegion Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfRegion d = new ConfRegion();
			d.id = o.ReadInt32();
			d.type = (RegionType)o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.dungeon_ids = new int[count];
				for (int i = 0; i < count; i++)
					d.dungeon_ids[i] = o.ReadInt32();
			}
			else
			{
				d.dungeon_ids = null;
			}
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.area = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfRegion d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.type);
			o.Write(d.dungeon_ids != null);
			if (d.dungeon_ids != null)
			{
				o.Write(d.dungeon_ids.Length);
				foreach (int v in d.dungeon_ids)
					o.Write(v);
			}
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.area);
		}
	}

	public class ConfRoleLevelSerializer
	{
		/// <summary>
		/// Three Int32 fields, level first: 13 bytes when present.
		/// </summary>
		public static ConfRoleLevel Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfRoleLevel d = new ConfRoleLevel();
			d.level = o.ReadInt32();
			d.sp_max = o.ReadInt32();
			d.card_level_max = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfRoleLevel d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.level);
			o.Write(d.sp_max);
			o.Write(d.card_level_max);
		}
	}

	public class ConfSceneSerializer
	{
		public static ConfScene Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfScene d = new ConfScene();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfScene d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfSkillEffectAddBuffSerializer
	{
		/// <summary>
		/// Skill effects begin with id, select_cell_type and select_cell_state after the flag; the
		/// kind's own fields follow.
		/// </summary>
		public static ConfSkillEffectAddBuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectAddBuff d = new ConfSkillEffectAddBuff();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.buff = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectAddBuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write(d.buff);
		}
	}

	public class ConfSkillEffectAddDebuffSerializer
	{
		public static ConfSkillEffectAddDebuff Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			// The shared selection fields, then debuff and target_all.
			ConfSkillEffectAddDebuff d = new ConfSkillEffectAddDebuff();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.debuff = o.ReadInt32();
			d.target_all = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectAddDebuff d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write(d.debuff);
			o.Write(d.target_all);
		}
	}

	public class ConfSkillEffectAttackSerializer
	{
		/// <summary>
		/// The damage fields are written inline, not nested, so no second flag appears: 1 + 4 + 4 +
		/// 4 + 4 + 8 + 4 + 8 + 8 + 1 = 46 bytes.
		/// </summary>
		public static ConfSkillEffectAttack Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectAttack d = new ConfSkillEffectAttack();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.damage_type = (SkillDamageType)o.ReadInt32();
			d.atk = o.ReadInt64();
			d.board_cell_type = (CellType)o.ReadInt32();
			d.min_damage = o.ReadInt64();
			d.max_damage = o.ReadInt64();
			d.target_all = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectAttack d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write((int)d.damage_type);
			o.Write(d.atk);
			o.Write((int)d.board_cell_type);
			o.Write(d.min_damage);
			o.Write(d.max_damage);
			o.Write(d.target_all);
		}
	}

	public class ConfSkillEffectAttackPlayerSerializer
	{
		/// <summary>
		/// Selection fields, then a nested DataAttackParameter with its own flag.
		/// </summary>
		public static ConfSkillEffectAttackPlayer Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectAttackPlayer d = new ConfSkillEffectAttackPlayer();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.attack = DataAttackParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectAttackPlayer d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			DataAttackParameterSerializer.Write(o, d.attack);
		}
	}

	public class ConfSkillEffectCardAttackSerializer
	{
		/// <summary>
		/// card_type is a CellType like the selection type; atk is Int64.
		/// </summary>
		public static ConfSkillEffectCardAttack Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectCardAttack d = new ConfSkillEffectCardAttack();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.card_type = (CellType)o.ReadInt32();
			d.atk = o.ReadInt64();
			d.target_all = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectCardAttack d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write((int)d.card_type);
			o.Write(d.atk);
			o.Write(d.target_all);
		}
	}

	public class ConfSkillEffectChangeCellSerializer
	{
		/// <summary>
		/// Selection fields, then the shared board change block.
		/// </summary>
		public static ConfSkillEffectChangeCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectChangeCell d = new ConfSkillEffectChangeCell();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectChangeCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfSkillEffectCombineEffectSerializer
	{
		/// <summary>
		/// Selection fields, then an array of effect-and-condition entries read one by one.
		/// </summary>
		public static ConfSkillEffectCombineEffect Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectCombineEffect d = new ConfSkillEffectCombineEffect();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.effects = new ConfSkillEffectCombineEffect.EffectAndCondition[count];
				for (int i = 0; i < count; i++)
					d.effects[i] = ConfSkillEffectCombineEffect_EffectAndConditionSerializer.Read(o);
			}
			else
			{
				d.effects = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectCombineEffect d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write(d.effects != null);
			if (d.effects != null)
			{
				o.Write(d.effects.Length);
				foreach (ConfSkillEffectCombineEffect.EffectAndCondition v in d.effects)
					ConfSkillEffectCombineEffect_EffectAndConditionSerializer.Write(o, v);
			}
		}
	}

	public class ConfSkillEffectHealPlayerSerializer
	{
		/// <summary>
		/// Selection fields, then the heal layout: 29 bytes when present.
		/// </summary>
		public static ConfSkillEffectHealPlayer Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectHealPlayer d = new ConfSkillEffectHealPlayer();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.heal_type = (SkillHealType)o.ReadInt32();
			d.value = o.ReadInt64();
			d.heal_cell_type = (CellType)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectHealPlayer d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			o.Write((int)d.heal_type);
			o.Write(d.value);
			o.Write((int)d.heal_cell_type);
		}
	}

	public class ConfSkillEffectRemoveCellSerializer
	{
		/// <summary>
		/// Same selection-then-cells layout as the change-cell skill effect.
		/// </summary>
		public static ConfSkillEffectRemoveCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectRemoveCell d = new ConfSkillEffectRemoveCell();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectRemoveCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfSkillEffectSetCellSerializer
	{
		/// <summary>
		/// Same selection-then-cells layout.
		/// </summary>
		public static ConfSkillEffectSetCell Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectSetCell d = new ConfSkillEffectSetCell();
			d.id = o.ReadInt32();
			d.select_cell_type = (CellType)o.ReadInt32();
			d.select_cell_state = (CellState)o.ReadInt32();
			d.cells = DataBoardChangeParameterSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectSetCell d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.select_cell_type);
			o.Write((int)d.select_cell_state);
			DataBoardChangeParameterSerializer.Write(o, d.cells);
		}
	}

	public class ConfSpecialItemSerializer
	{
		/// <summary>
		/// Starts with the same fields as the gift item (itemid, name, icon, sell_money), then
		/// special_item_key as ConfSpecialItem.Type and its int value.
		/// </summary>
		public static ConfSpecialItem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSpecialItem d = new ConfSpecialItem();
			d.itemid = o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			d.icon = (o.ReadBoolean() ? o.ReadString() : null);
			d.sell_money = o.ReadInt32();
			d.special_item_key = (ConfSpecialItem.Type)o.ReadInt32();
			d.special_item_value = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfSpecialItem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.itemid);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
			o.Write(d.icon != null);
			if (d.icon != null)
				o.Write(d.icon);
			o.Write(d.sell_money);
			o.Write((int)d.special_item_key);
			o.Write(d.special_item_value);
		}
	}

	public class ConfTaskSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfTask Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTask d = new ConfTask();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfTask d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfTeamMemberReplaceSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfTeamMemberReplace Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTeamMemberReplace d = new ConfTeamMemberReplace();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfTeamMemberReplace d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfTeamSlotOpenLevelSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfTeamSlotOpenLevel Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTeamSlotOpenLevel d = new ConfTeamSlotOpenLevel();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfTeamSlotOpenLevel d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfTopListSerializer
	{
		/// <summary>
		/// name is the locale key CmdTopList passes to Locale.L for an order's text; a false flag
		/// leaves it null.
		/// </summary>
		public static ConfTopList Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTopList d = new ConfTopList();
			d.id = o.ReadInt32();
			d.type = (ConfTopList.TopListType)o.ReadInt32();
			d.name = (o.ReadBoolean() ? o.ReadString() : null);
			return d;
		}

		public static void Write(BinaryWriter o, ConfTopList d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.type);
			o.Write(d.name != null);
			if (d.name != null)
				o.Write(d.name);
		}
	}

	public class ConfTopListBonusSerializer
	{
		/// <summary>
		/// Only the id is stored; both bonus tables use this one layout.
		/// </summary>
		public static ConfTopListBonus Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTopListBonus d = new ConfTopListBonus();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfTopListBonus d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfTutorialSerializer
	{
		/// <summary>
		/// Three Int32 fields after id, then show_once as one byte: 18 bytes when present.
		/// </summary>
		public static ConfTutorial Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfTutorial d = new ConfTutorial();
			d.id = o.ReadInt32();
			d.tutorial = (TutorialType)o.ReadInt32();
			d.trigger_type = (TutorialTrigger)o.ReadInt32();
			d.trigger_subject_id = o.ReadInt32();
			d.show_once = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, ConfTutorial d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.tutorial);
			o.Write((int)d.trigger_type);
			o.Write(d.trigger_subject_id);
			o.Write(d.show_once);
		}
	}

	public class ConfVipSerializer
	{
		/// <summary>
		/// id, level, then exp: 13 bytes when present.
		/// </summary>
		public static ConfVip Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVip d = new ConfVip();
			d.id = o.ReadInt32();
			d.level = o.ReadInt32();
			d.exp = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVip d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.level);
			o.Write(d.exp);
		}
	}

	public class ConfVisualEffectFlySerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectFly Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectFly d = new ConfVisualEffectFly();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectFly d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfVisualEffectGroupSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectGroup Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectGroup d = new ConfVisualEffectGroup();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectGroup d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfVisualEffectOnBoardSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectOnBoard Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectOnBoard d = new ConfVisualEffectOnBoard();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectOnBoard d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfVisualEffectOnCardSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectOnCard Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectOnCard d = new ConfVisualEffectOnCard();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectOnCard d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfVisualEffectOnMonsterSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectOnMonster Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectOnMonster d = new ConfVisualEffectOnMonster();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectOnMonster d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class ConfVisualEffectOnPositionSerializer
	{
		/// <summary>
		/// Only the id is stored.
		/// </summary>
		public static ConfVisualEffectOnPosition Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfVisualEffectOnPosition d = new ConfVisualEffectOnPosition();
			d.id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfVisualEffectOnPosition d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
		}
	}

	public class DataLocalSerializer
	{
		/// <summary>
		/// No fields are stored, only the flag, so a present DataLocal comes back as a new object
		/// holding its initial values.
		/// </summary>
		public static DataLocal Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataLocal d = new DataLocal();

			return d;
		}

		/// <summary>
		/// A non-null object writes just the true byte.
		/// </summary>
		public static void Write(BinaryWriter o, DataLocal d)
		{
			o.Write(d != null);
			if (d == null)
				return;

		}
	}

	public class DataLocalChangeSerializer
	{
		/// <summary>
		/// Two nested objects, tutorial history then team, each with its own flag, so either can be
		/// null on its own.
		/// </summary>
		public static DataLocalChange Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataLocalChange d = new DataLocalChange();
			d.tutorials = DataTutorialHistorySerializer.Read(o);
			d.team = DataRoleTeamSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, DataLocalChange d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			DataTutorialHistorySerializer.Write(o, d.tutorials);
			DataRoleTeamSerializer.Write(o, d.team);
		}
	}

	public class DataLocalFightSerializer
	{
		/// <summary>
		/// Nested objects and plain fields alternate: dungeon, type, team, friend, battle, log,
		/// statistics. Each nested reader consumes exactly what its writer produced, so one
		/// mismatched field shifts every later read.
		/// </summary>
		public static DataLocalFight Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataLocalFight d = new DataLocalFight();
			d.dungeon = DataDungeonSerializer.Read(o);
			d.type = (DataLocalFight.Type)o.ReadInt32();
			d.team = DataFightTeamSerializer.Read(o);
			d.friend = DataFriendSerializer.Read(o);
			d.battle = o.ReadInt32();
			d.log = DataFightLogSerializer.Read(o);
			d.statistics = DataFightStatisticsSerializer.Read(o);
			return d;
		}

		/// <summary>
		/// Must mirror Read field for field; type and battle are the only values written directly
		/// here.
		/// </summary>
		public static void Write(BinaryWriter o, DataLocalFight d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			DataDungeonSerializer.Write(o, d.dungeon);
			o.Write((int)d.type);
			DataFightTeamSerializer.Write(o, d.team);
			DataFriendSerializer.Write(o, d.friend);
			o.Write(d.battle);
			DataFightLogSerializer.Write(o, d.log);
			DataFightStatisticsSerializer.Write(o, d.statistics);
		}
	}

	public class DataNetSerializer
	{
		/// <summary>
		/// Reads the whole net state in a fixed order: role, cards, items, friends, gallery, team,
		/// dungeon history, vip, tutorials, then server_in_fight_dungeon_id. The bag and card menus
		/// read from this object's items and card fields.
		/// </summary>
		public static DataNet Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataNet d = new DataNet();
			d.role = DataRoleSystemSerializer.Read(o);
			d.card = DataCardSystemSerializer.Read(o);
			d.items = DataItemSystemSerializer.Read(o);
			d.friend = DataFriendListSerializer.Read(o);
			d.cardgallery = DataCardGallerySerializer.Read(o);
			d.team = DataRoleTeamSerializer.Read(o);
			d.dungeon = DataDungeonHistorySerializer.Read(o);
			d.vip = DataVipSerializer.Read(o);
			d.tutorials = DataTutorialHistorySerializer.Read(o);
			d.server_in_fight_dungeon_id = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataNet d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			DataRoleSystemSerializer.Write(o, d.role);
			DataCardSystemSerializer.Write(o, d.card);
			DataItemSystemSerializer.Write(o, d.items);
			DataFriendListSerializer.Write(o, d.friend);
			DataCardGallerySerializer.Write(o, d.cardgallery);
			DataRoleTeamSerializer.Write(o, d.team);
			DataDungeonHistorySerializer.Write(o, d.dungeon);
			DataVipSerializer.Write(o, d.vip);
			DataTutorialHistorySerializer.Write(o, d.tutorials);
			o.Write(d.server_in_fight_dungeon_id);
		}
	}

	public class DataRoleTeamSerializer
	{
		/// <summary>
		/// cards holds Int64 values in a list created with capacity equal to the count read.
		/// </summary>
		public static DataRoleTeam Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataRoleTeam d = new DataRoleTeam();
			d.teamindex = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.cards = new List<long>(count);
				for (int i = 0; i < count; i++)
					d.cards.Add(o.ReadInt64());
			}
			else
			{
				d.cards = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataRoleTeam d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.teamindex);
			o.Write(d.cards != null);
			if (d.cards != null)
			{
				o.Write(d.cards.Count);
				foreach (long v in d.cards)
					o.Write(v);
			}
		}
	}

	public class DataSettingsSerializer
	{
		/// <summary>
		/// Like DataLocal, only the presence flag is stored.
		/// </summary>
		public static DataSettings Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataSettings d = new DataSettings();

			return d;
		}

		public static void Write(BinaryWriter o, DataSettings d)
		{
			o.Write(d != null);
			if (d == null)
				return;

		}
	}

	public class DataRoleSystemSerializer
	{
		/// <summary>
		/// id and last_sp_update are Int64, the rest Int32. Without a role name the object takes 46
		/// bytes.
		/// </summary>
		public static DataRoleSystem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataRoleSystem d = new DataRoleSystem();
			d.id = o.ReadInt64();
			d.rolename = (o.ReadBoolean() ? o.ReadString() : null);
			d.level = o.ReadInt32();
			d.exp = o.ReadInt32();
			d.cash = o.ReadInt32();
			d.money = o.ReadInt32();
			d.friendpoint = o.ReadInt32();
			d.sp = o.ReadInt32();
			d.last_sp_update = o.ReadInt64();
			d.friend_max_by_cash = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataRoleSystem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.rolename != null);
			if (d.rolename != null)
				o.Write(d.rolename);
			o.Write(d.level);
			o.Write(d.exp);
			o.Write(d.cash);
			o.Write(d.money);
			o.Write(d.friendpoint);
			o.Write(d.sp);
			o.Write(d.last_sp_update);
			o.Write(d.friend_max_by_cash);
		}
	}

	public class DataDungeonSerializer
	{
		/// <summary>
		/// battles is a list of BattleAndDrop entries, each with its own drop list; partner is a
		/// full DataCard at the end.
		/// </summary>
		public static DataDungeon Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataDungeon d = new DataDungeon();
			d.dungeonId = o.ReadInt32();
			d.regionId = o.ReadInt32();
			d.fightId = o.ReadInt32();
			d.seed = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.battles = new List<DataDungeon.BattleAndDrop>(count);
				for (int i = 0; i < count; i++)
					d.battles.Add(DataDungeon_BattleAndDropSerializer.Read(o));
			}
			else
			{
				d.battles = null;
			}
			d.partner = DataCardSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, DataDungeon d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.dungeonId);
			o.Write(d.regionId);
			o.Write(d.fightId);
			o.Write(d.seed);
			o.Write(d.battles != null);
			if (d.battles != null)
			{
				o.Write(d.battles.Count);
				foreach (DataDungeon.BattleAndDrop v in d.battles)
					DataDungeon_BattleAndDropSerializer.Write(o, v);
			}
			DataCardSerializer.Write(o, d.partner);
		}
	}

	public class DataAttackMonsterParameterSerializer
	{
		/// <summary>
		/// No id: 1 + 4 + 8 + 4 + 8 + 8 = 33 bytes when present.
		/// </summary>
		public static DataAttackMonsterParameter Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataAttackMonsterParameter d = new DataAttackMonsterParameter();
			d.damage_type = (SkillDamageType)o.ReadInt32();
			d.atk = o.ReadInt64();
			d.board_cell_type = (CellType)o.ReadInt32();
			d.min_damage = o.ReadInt64();
			d.max_damage = o.ReadInt64();
			return d;
		}

		public static void Write(BinaryWriter o, DataAttackMonsterParameter d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write((int)d.damage_type);
			o.Write(d.atk);
			o.Write((int)d.board_cell_type);
			o.Write(d.min_damage);
			o.Write(d.max_damage);
		}
	}

	public class DataAttackParameterSerializer
	{
		/// <summary>
		/// The first three fields of the monster parameter: 17 bytes when present.
		/// </summary>
		public static DataAttackParameter Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataAttackParameter d = new DataAttackParameter();
			d.damage_type = (SkillDamageType)o.ReadInt32();
			d.atk = o.ReadInt64();
			d.board_cell_type = (CellType)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataAttackParameter d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write((int)d.damage_type);
			o.Write(d.atk);
			o.Write((int)d.board_cell_type);
		}
	}

	public class DataBoardChangeParameterSerializer
	{
		/// <summary>
		/// count, then range as SkillEffectBoardSelectionRange, then two type-and-state pairs.
		/// Example: a present block is 25 bytes.
		/// </summary>
		public static DataBoardChangeParameter Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataBoardChangeParameter d = new DataBoardChangeParameter();
			d.count = o.ReadInt32();
			d.range = (SkillEffectBoardSelectionRange)o.ReadInt32();
			d.cell_type = (CellType)o.ReadInt32();
			d.cell_state = (CellState)o.ReadInt32();
			d.new_type = (CellType)o.ReadInt32();
			d.new_state = (CellState)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataBoardChangeParameter d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.count);
			o.Write((int)d.range);
			o.Write((int)d.cell_type);
			o.Write((int)d.cell_state);
			o.Write((int)d.new_type);
			o.Write((int)d.new_state);
		}
	}

	public class ConfBuffEffectCombineEffect_EffectAndConditionSerializer
	{
		/// <summary>
		/// effect is an int id, then a condition framed by its type name. The condition has no bool
		/// flag at this level, since ConfConditionSerializer marks null through the name.
		/// </summary>
		public static ConfBuffEffectCombineEffect.EffectAndCondition Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfBuffEffectCombineEffect.EffectAndCondition d = new ConfBuffEffectCombineEffect.EffectAndCondition();
			d.effect = o.ReadInt32();
			d.condition = ConfConditionSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfBuffEffectCombineEffect.EffectAndCondition d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.effect);
			ConfConditionSerializer.Write(o, d.condition);
		}
	}

	public class ConfGiftItem_BonusSerializer
	{
		/// <summary>
		/// card_level is stored for every bonus, whatever gift_item_bonus_type says: 21 bytes when
		/// present.
		/// </summary>
		public static ConfGiftItem.Bonus Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfGiftItem.Bonus d = new ConfGiftItem.Bonus();
			d.id = o.ReadInt32();
			d.gift_item_bonus_type = (BonusType)o.ReadInt32();
			d.bonusid = o.ReadInt32();
			d.count = o.ReadInt32();
			d.card_level = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfGiftItem.Bonus d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write((int)d.gift_item_bonus_type);
			o.Write(d.bonusid);
			o.Write(d.count);
			o.Write(d.card_level);
		}
	}

	public class ConfMonsterActionCombineAction_ActionAndConditionSerializer
	{
		/// <summary>
		/// Same framing as the effect entries: an int action id, then a condition selected by name.
		/// </summary>
		public static ConfMonsterActionCombineAction.ActionAndCondition Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfMonsterActionCombineAction.ActionAndCondition d = new ConfMonsterActionCombineAction.ActionAndCondition();
			d.action = o.ReadInt32();
			d.condition = ConfConditionSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfMonsterActionCombineAction.ActionAndCondition d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.action);
			ConfConditionSerializer.Write(o, d.condition);
		}
	}

	public class ConfSkillEffectCombineEffect_EffectAndConditionSerializer
	{
		/// <summary>
		/// Same framing as the buff effect entry.
		/// </summary>
		public static ConfSkillEffectCombineEffect.EffectAndCondition Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfSkillEffectCombineEffect.EffectAndCondition d = new ConfSkillEffectCombineEffect.EffectAndCondition();
			d.effect = o.ReadInt32();
			d.condition = ConfConditionSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, ConfSkillEffectCombineEffect.EffectAndCondition d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.effect);
			ConfConditionSerializer.Write(o, d.condition);
		}
	}

	public class DataTutorialHistorySerializer
	{
		/// <summary>
		/// ids is a List&lt;int&gt; sized to the count read; a false flag leaves it null.
		/// </summary>
		public static DataTutorialHistory Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataTutorialHistory d = new DataTutorialHistory();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.ids = new List<int>(count);
				for (int i = 0; i < count; i++)
					d.ids.Add(o.ReadInt32());
			}
			else
			{
				d.ids = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataTutorialHistory d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.ids != null);
			if (d.ids != null)
			{
				o.Write(d.ids.Count);
				foreach (int v in d.ids)
					o.Write(v);
			}
		}
	}

	public class DataFightLogSerializer
	{
		/// <summary>
		/// Two lists in a row, actions then checksums, each with its own flag and count, then the
		/// result object.
		/// </summary>
		public static DataFightLog Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightLog d = new DataFightLog();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.actions = new List<DataFightLogItem>(count);
				for (int i = 0; i < count; i++)
					d.actions.Add(DataFightLogItemSerializer.Read(o));
			}
			else
			{
				d.actions = null;
			}
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.checksums = new List<DataFightStateCheckSum>(count);
				for (int i = 0; i < count; i++)
					d.checksums.Add(DataFightStateCheckSumSerializer.Read(o));
			}
			else
			{
				d.checksums = null;
			}
			d.result = DataFightResultSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, DataFightLog d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.actions != null);
			if (d.actions != null)
			{
				o.Write(d.actions.Count);
				foreach (DataFightLogItem v in d.actions)
					DataFightLogItemSerializer.Write(o, v);
			}
			o.Write(d.checksums != null);
			if (d.checksums != null)
			{
				o.Write(d.checksums.Count);
				foreach (DataFightStateCheckSum v in d.checksums)
					DataFightStateCheckSumSerializer.Write(o, v);
			}
			DataFightResultSerializer.Write(o, d.result);
		}
	}

	public class DataFightStatisticsSerializer
	{
		/// <summary>
		/// Five scalars, then removeCells as a count of key/value pairs with CellType keys stored
		/// as Int32.
		/// </summary>
		public static DataFightStatistics Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightStatistics d = new DataFightStatistics();
			d.rounds = o.ReadInt32();
			d.cookRemoved = o.ReadInt32();
			d.totalDamage = o.ReadInt64();
			d.reviveCount = o.ReadInt32();
			d.money = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.removeCells = new SerializableDictionary<CellType, int>();
				for (int i = 0; i < count; i++)
				{
					CellType key = (CellType)o.ReadInt32();
					d.removeCells.Add(key, o.ReadInt32());
				}
			}
			else
			{
				d.removeCells = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataFightStatistics d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.rounds);
			o.Write(d.cookRemoved);
			o.Write(d.totalDamage);
			o.Write(d.reviveCount);
			o.Write(d.money);
			o.Write(d.removeCells != null);
			if (d.removeCells != null)
			{
				o.Write(d.removeCells.Count);
				// Entries are written in the dictionary's enumeration order, and Read rebuilds the
				// dictionary in that order.
				foreach (System.Collections.Generic.KeyValuePair<CellType, int> kv in d.removeCells)
				{
					o.Write((int)kv.Key);
					o.Write(kv.Value);
				}
			}
		}
	}

	public class DataFightTeamSerializer
	{
		/// <summary>
		/// cards is a list of full DataCard objects, unlike DataRoleTeam's Int64 list; partner
		/// follows the list.
		/// </summary>
		public static DataFightTeam Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightTeam d = new DataFightTeam();
			d.teamindex = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.cards = new List<DataCard>(count);
				for (int i = 0; i < count; i++)
					d.cards.Add(DataCardSerializer.Read(o));
			}
			else
			{
				d.cards = null;
			}
			d.partner = DataCardSerializer.Read(o);
			return d;
		}

		public static void Write(BinaryWriter o, DataFightTeam d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.teamindex);
			o.Write(d.cards != null);
			if (d.cards != null)
			{
				o.Write(d.cards.Count);
				foreach (DataCard v in d.cards)
					DataCardSerializer.Write(o, v);
			}
			DataCardSerializer.Write(o, d.partner);
		}
	}

	public class DataFriendSerializer
	{
		/// <summary>
		/// main_card is a nested card with its own flag. type uses the enum nested in DataFriend.
		/// </summary>
		public static DataFriend Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFriend d = new DataFriend();
			d.id = o.ReadInt64();
			d.rolename = (o.ReadBoolean() ? o.ReadString() : null);
			d.level = o.ReadInt32();
			d.main_card = DataCardSerializer.Read(o);
			// FromBinary undoes ToBinary from Write, keeping the DateTimeKind along with the
			// ticks.
			d.last_login_time = System.DateTime.FromBinary(o.ReadInt64());
			d.friendpoint = o.ReadInt32();
			d.type = (DataFriend.Type)o.ReadInt32();
			d.isnew = o.ReadBoolean();
			return d;
		}

		public static void Write(BinaryWriter o, DataFriend d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.rolename != null);
			if (d.rolename != null)
				o.Write(d.rolename);
			o.Write(d.level);
			DataCardSerializer.Write(o, d.main_card);
			o.Write(d.last_login_time.ToBinary());
			o.Write(d.friendpoint);
			o.Write((int)d.type);
			o.Write(d.isnew);
		}
	}

	public class DataCardGallerySerializer
	{
		/// <summary>
		/// Two dictionaries in a row, cards then awards, each mapping int keys to an enum value
		/// nested in DataCardGallery.
		/// </summary>
		public static DataCardGallery Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataCardGallery d = new DataCardGallery();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.cards = new SerializableDictionary<int, DataCardGallery.CardGalleryState>();
				for (int i = 0; i < count; i++)
				{
					int key = o.ReadInt32();
					d.cards.Add(key, (DataCardGallery.CardGalleryState)o.ReadInt32());
				}
			}
			else
			{
				d.cards = null;
			}
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.awards = new SerializableDictionary<int, DataCardGallery.CardGalleryAwardState>();
				for (int i = 0; i < count; i++)
				{
					int key = o.ReadInt32();
					d.awards.Add(key, (DataCardGallery.CardGalleryAwardState)o.ReadInt32());
				}
			}
			else
			{
				d.awards = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataCardGallery d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.cards != null);
			if (d.cards != null)
			{
				o.Write(d.cards.Count);
				foreach (System.Collections.Generic.KeyValuePair<int, DataCardGallery.CardGalleryState> kv in d.cards)
				{
					o.Write(kv.Key);
					o.Write((int)kv.Value);
				}
			}
			o.Write(d.awards != null);
			if (d.awards != null)
			{
				o.Write(d.awards.Count);
				foreach (System.Collections.Generic.KeyValuePair<int, DataCardGallery.CardGalleryAwardState> kv in d.awards)
				{
					o.Write(kv.Key);
					o.Write((int)kv.Value);
				}
			}
		}
	}

	public class DataCardSystemSerializer
	{
		/// <summary>
		/// nextserial comes first; the cards dictionary maps Int64 keys to full cards, each with
		/// its own flag.
		/// </summary>
		public static DataCardSystem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataCardSystem d = new DataCardSystem();
			d.nextserial = o.ReadInt64();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.cards = new SerializableDictionary<long, DataCard>();
				for (int i = 0; i < count; i++)
				{
					long key = o.ReadInt64();
					d.cards.Add(key, DataCardSerializer.Read(o));
				}
			}
			else
			{
				d.cards = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataCardSystem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.nextserial);
			o.Write(d.cards != null);
			if (d.cards != null)
			{
				o.Write(d.cards.Count);
				foreach (System.Collections.Generic.KeyValuePair<long, DataCard> kv in d.cards)
				{
					o.Write(kv.Key);
					DataCardSerializer.Write(o, kv.Value);
				}
			}
		}
	}

	public class DataDungeonHistorySerializer
	{
		/// <summary>
		/// dungeons maps int keys to DungeonStatus, stored as Int32.
		/// </summary>
		public static DataDungeonHistory Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataDungeonHistory d = new DataDungeonHistory();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.dungeons = new SerializableDictionary<int, DungeonStatus>();
				for (int i = 0; i < count; i++)
				{
					int key = o.ReadInt32();
					d.dungeons.Add(key, (DungeonStatus)o.ReadInt32());
				}
			}
			else
			{
				d.dungeons = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataDungeonHistory d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.dungeons != null);
			if (d.dungeons != null)
			{
				o.Write(d.dungeons.Count);
				foreach (System.Collections.Generic.KeyValuePair<int, DungeonStatus> kv in d.dungeons)
				{
					o.Write(kv.Key);
					o.Write((int)kv.Value);
				}
			}
		}
	}

	public class DataFriendListSerializer
	{
		/// <summary>
		/// Two dictionaries with the same layout, friends then requests, each mapping Int64 keys to
		/// full DataFriend objects.
		/// </summary>
		public static DataFriendList Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFriendList d = new DataFriendList();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.friends = new SerializableDictionary<long, DataFriend>();
				for (int i = 0; i < count; i++)
				{
					long key = o.ReadInt64();
					d.friends.Add(key, DataFriendSerializer.Read(o));
				}
			}
			else
			{
				d.friends = null;
			}
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.requests = new SerializableDictionary<long, DataFriend>();
				for (int i = 0; i < count; i++)
				{
					long key = o.ReadInt64();
					d.requests.Add(key, DataFriendSerializer.Read(o));
				}
			}
			else
			{
				d.requests = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataFriendList d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.friends != null);
			if (d.friends != null)
			{
				o.Write(d.friends.Count);
				foreach (System.Collections.Generic.KeyValuePair<long, DataFriend> kv in d.friends)
				{
					o.Write(kv.Key);
					DataFriendSerializer.Write(o, kv.Value);
				}
			}
			o.Write(d.requests != null);
			if (d.requests != null)
			{
				o.Write(d.requests.Count);
				foreach (System.Collections.Generic.KeyValuePair<long, DataFriend> kv in d.requests)
				{
					o.Write(kv.Key);
					DataFriendSerializer.Write(o, kv.Value);
				}
			}
		}
	}

	public class DataItemSystemSerializer
	{
		/// <summary>
		/// items maps int keys to DataItem. The bag menu lists these values sorted by id.
		/// </summary>
		public static DataItemSystem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataItemSystem d = new DataItemSystem();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.items = new SerializableDictionary<int, DataItem>();
				for (int i = 0; i < count; i++)
				{
					int key = o.ReadInt32();
					d.items.Add(key, DataItemSerializer.Read(o));
				}
			}
			else
			{
				d.items = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataItemSystem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.items != null);
			if (d.items != null)
			{
				o.Write(d.items.Count);
				foreach (System.Collections.Generic.KeyValuePair<int, DataItem> kv in d.items)
				{
					o.Write(kv.Key);
					DataItemSerializer.Write(o, kv.Value);
				}
			}
		}
	}

	public class DataVipSerializer
	{
		/// <summary>
		/// exp then level, the reverse of ConfVip's level then exp.
		/// </summary>
		public static DataVip Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataVip d = new DataVip();
			d.exp = o.ReadInt32();
			d.level = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataVip d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.exp);
			o.Write(d.level);
		}
	}

	public class DataCardSerializer
	{
		/// <summary>
		/// A present card takes 1 + 8 + 8 × 4 = 41 bytes. The four equip slots are separate Int32
		/// fields written in slot order.
		/// </summary>
		public static DataCard Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataCard d = new DataCard();
			d.serial = o.ReadInt64();
			d.id = o.ReadInt32();
			d.lv = o.ReadInt32();
			d.exp_in_current_lv = o.ReadInt32();
			d.card_evolve = o.ReadInt32();
			d.card_equipe_slot1 = o.ReadInt32();
			d.card_equipe_slot2 = o.ReadInt32();
			d.card_equipe_slot3 = o.ReadInt32();
			d.card_equipe_slot4 = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataCard d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.serial);
			o.Write(d.id);
			o.Write(d.lv);
			o.Write(d.exp_in_current_lv);
			o.Write(d.card_evolve);
			o.Write(d.card_equipe_slot1);
			o.Write(d.card_equipe_slot2);
			o.Write(d.card_equipe_slot3);
			o.Write(d.card_equipe_slot4);
		}
	}

	public class DataDungeon_BattleAndDropSerializer
	{
		/// <summary>
		/// battleid, then a drop list with the usual flag and count.
		/// </summary>
		public static DataDungeon.BattleAndDrop Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataDungeon.BattleAndDrop d = new DataDungeon.BattleAndDrop();
			d.battleid = o.ReadInt32();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.drops = new List<DataDungeon.Drop>(count);
				for (int i = 0; i < count; i++)
					d.drops.Add(DataDungeon_DropSerializer.Read(o));
			}
			else
			{
				d.drops = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, DataDungeon.BattleAndDrop d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.battleid);
			o.Write(d.drops != null);
			if (d.drops != null)
			{
				o.Write(d.drops.Count);
				foreach (DataDungeon.Drop v in d.drops)
					DataDungeon_DropSerializer.Write(o, v);
			}
		}
	}

	public class ConfConditionSerializer
	{
		/// <summary>
		/// Chooses a reader by the type name that Write put first. Any other name returns null
		/// after reading only the string; each concrete reader then reads its own presence flag.
		/// </summary>
		public static ConfCondition Read(BinaryReader o)
		{
			switch (o.ReadString())
			{
				case "ConfConditionAll": return ConfConditionAllSerializer.Read(o);
				case "ConfConditionCellCount": return ConfConditionCellCountSerializer.Read(o);
				case "ConfConditionHp": return ConfConditionHpSerializer.Read(o);
				case "ConfConditionPlayerHp": return ConfConditionPlayerHpSerializer.Read(o);
				case "ConfConditionRound": return ConfConditionRoundSerializer.Read(o);
			}
			return null;
		}

		public static void Write(BinaryWriter o, ConfCondition d)
		{
			// A null condition writes a name that matches no case in Read, and none of the writers
			// below run.
			o.Write(d != null ? d.GetType().Name : "");
			// The checks use the runtime type. Only the five listed names have a reader, so a
			// condition of any other type is written as its name alone and reads back as null.
			if (d is ConfConditionAll)
				ConfConditionAllSerializer.Write(o, (ConfConditionAll)d);
			if (d is ConfConditionCellCount)
				ConfConditionCellCountSerializer.Write(o, (ConfConditionCellCount)d);
			if (d is ConfConditionHp)
				ConfConditionHpSerializer.Write(o, (ConfConditionHp)d);
			if (d is ConfConditionPlayerHp)
				ConfConditionPlayerHpSerializer.Write(o, (ConfConditionPlayerHp)d);
			if (d is ConfConditionRound)
				ConfConditionRoundSerializer.Write(o, (ConfConditionRound)d);
		}
	}

	public class DataFightLogItemSerializer
	{
		/// <summary>
		/// kind plus eight Int32 positions and indexes: 37 bytes when present.
		/// </summary>
		public static DataFightLogItem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightLogItem d = new DataFightLogItem();
			d.kind = (DataFightLogItem.Kind)o.ReadInt32();
			d.row1 = o.ReadInt32();
			d.col1 = o.ReadInt32();
			d.row2 = o.ReadInt32();
			d.col2 = o.ReadInt32();
			d.cardIndex = o.ReadInt32();
			d.skillRow = o.ReadInt32();
			d.skillCol = o.ReadInt32();
			d.targetPos = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataFightLogItem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write((int)d.kind);
			o.Write(d.row1);
			o.Write(d.col1);
			o.Write(d.row2);
			o.Write(d.col2);
			o.Write(d.cardIndex);
			o.Write(d.skillRow);
			o.Write(d.skillCol);
			o.Write(d.targetPos);
		}
	}

	public class DataFightResultSerializer
	{
		/// <summary>
		/// win is one byte, then status as a DungeonStatus Int32: 14 bytes when present.
		/// </summary>
		public static DataFightResult Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightResult d = new DataFightResult();
			d.win = o.ReadBoolean();
			d.status = (DungeonStatus)o.ReadInt32();
			d.rounds = o.ReadInt32();
			d.money = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataFightResult d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.win);
			o.Write((int)d.status);
			o.Write(d.rounds);
			o.Write(d.money);
		}
	}

	public class DataFightStateCheckSumSerializer
	{
		/// <summary>
		/// round, battle, two Int64 hp values, board and seed: 1 + 4 + 4 + 8 + 8 + 4 + 4 = 33
		/// bytes.
		/// </summary>
		public static DataFightStateCheckSum Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataFightStateCheckSum d = new DataFightStateCheckSum();
			d.round = o.ReadInt32();
			d.battle = o.ReadInt32();
			d.playerHp = o.ReadInt64();
			d.monsterHp = o.ReadInt64();
			d.board = o.ReadInt32();
			d.seed = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataFightStateCheckSum d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.round);
			o.Write(d.battle);
			o.Write(d.playerHp);
			o.Write(d.monsterHp);
			o.Write(d.board);
			o.Write(d.seed);
		}
	}

	public class DataItemSerializer
	{
		/// <summary>
		/// Only id and count: 9 bytes when present.
		/// </summary>
		public static DataItem Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataItem d = new DataItem();
			d.id = o.ReadInt32();
			d.count = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataItem d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.id);
			o.Write(d.count);
		}
	}

	public class DataDungeon_DropSerializer
	{
		/// <summary>
		/// itemid and count: 9 bytes when present.
		/// </summary>
		public static DataDungeon.Drop Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			DataDungeon.Drop d = new DataDungeon.Drop();
			d.itemid = o.ReadInt32();
			d.count = o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, DataDungeon.Drop d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.itemid);
			o.Write(d.count);
		}
	}

	public class ConfConditionAllSerializer
	{
		/// <summary>
		/// Nested conditions go back through ConfConditionSerializer, so an All can hold further
		/// Alls. With a null list it takes 18 bytes; with an empty array, 22.
		/// </summary>
		public static ConfConditionAll Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfConditionAll d = new ConfConditionAll();
			d.min = o.ReadInt64();
			d.max = o.ReadInt64();
			if (o.ReadBoolean())
			{
				int count = o.ReadInt32();
				d.conditions = new ConfCondition[count];
				for (int i = 0; i < count; i++)
					d.conditions[i] = ConfConditionSerializer.Read(o);
			}
			else
			{
				d.conditions = null;
			}
			return d;
		}

		public static void Write(BinaryWriter o, ConfConditionAll d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.min);
			o.Write(d.max);
			o.Write(d.conditions != null);
			if (d.conditions != null)
			{
				o.Write(d.conditions.Length);
				foreach (ConfCondition v in d.conditions)
					ConfConditionSerializer.Write(o, v);
			}
		}
	}

	public class ConfConditionCellCountSerializer
	{
		/// <summary>
		/// min and max are Int64, then cell_type: 21 bytes when present.
		/// </summary>
		public static ConfConditionCellCount Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfConditionCellCount d = new ConfConditionCellCount();
			d.min = o.ReadInt64();
			d.max = o.ReadInt64();
			d.cell_type = (CellType)o.ReadInt32();
			return d;
		}

		public static void Write(BinaryWriter o, ConfConditionCellCount d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.min);
			o.Write(d.max);
			o.Write((int)d.cell_type);
		}
	}

	public class ConfConditionHpSerializer
	{
		/// <summary>
		/// Only min and max: 17 bytes when present. Example: framed by ConfConditionSerializer, the
		/// 16-byte name ConfConditionHp comes first, making 33.
		/// </summary>
		public static ConfConditionHp Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfConditionHp d = new ConfConditionHp();
			d.min = o.ReadInt64();
			d.max = o.ReadInt64();
			return d;
		}

		public static void Write(BinaryWriter o, ConfConditionHp d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.min);
			o.Write(d.max);
		}
	}

	public class ConfConditionPlayerHpSerializer
	{
		/// <summary>
		/// Same 17-byte layout as Hp; only the name written ahead of it tells the two apart.
		/// </summary>
		public static ConfConditionPlayerHp Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfConditionPlayerHp d = new ConfConditionPlayerHp();
			d.min = o.ReadInt64();
			d.max = o.ReadInt64();
			return d;
		}

		public static void Write(BinaryWriter o, ConfConditionPlayerHp d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.min);
			o.Write(d.max);
		}
	}

	public class ConfConditionRoundSerializer
	{
		/// <summary>
		/// Same 17-byte min-and-max layout; the name written ahead of it picks this reader.
		/// </summary>
		public static ConfConditionRound Read(BinaryReader o)
		{
			if (!o.ReadBoolean())
				return null;
			ConfConditionRound d = new ConfConditionRound();
			d.min = o.ReadInt64();
			d.max = o.ReadInt64();
			return d;
		}

		public static void Write(BinaryWriter o, ConfConditionRound d)
		{
			o.Write(d != null);
			if (d == null)
				return;
			o.Write(d.min);
			o.Write(d.max);
		}
	}
}
