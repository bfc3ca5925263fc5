/*
 * Converts integer-keyed dictionaries of config records to and from a binary stream, with one
 * static class per record type. Each Write emits a one-byte presence flag. For a non-null
 * dictionary it then writes a 32-bit entry count and, for each entry, the key as a 32-bit integer
 * followed directly by the record's bytes, which come from the matching per-record serializer.
 * Each Read consumes that same layout in the same order and rebuilds the dictionary with a shared
 * integer comparer instance. The stream carries no type tags or per-record lengths, so a Read must
 * be paired with the Write of the same class and must start where that Write started.
 */
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;


namespace Dravonix.Generated{
#region Config Serializer



/// @@@ Serializer Config.ConfFightConversation
public class Dictionary_Int32_ConfFightConversationSerializer {
	/// <summary>
	/// Returns null when the flag is false, otherwise a new dictionary of the decoded entries. For
	/// example, the bytes 01, 02 00 00 00, 07 00 00 00, record, 09 00 00 00, record produce two
	/// entries keyed 7 and 9.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfFightConversation> Read(System.IO.BinaryReader o)
{
		// ReadBoolean reads one byte and treats any nonzero value as true. The flag separates null
		// from empty: null is the single byte 00, while an empty dictionary is 01 followed by a
		// zero count, five bytes in all.
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfFightConversation> result = null;
		// The count sets the initial capacity. A negative value makes the Dictionary constructor
		// throw ArgumentOutOfRangeException before any entry is read.
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfFightConversation>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			// Each value is decoded right after its key. The element serializer must consume
			// exactly the bytes its Write produced, or every later key is read from the wrong
			// offset.
			ConfFightConversation value = ConfFightConversationSerializer.Read(o);
			// If the stream repeats a key, Add throws ArgumentException and the reader is left
			// part way through the data.
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Mirrors Read byte for byte. A null dictionary writes only the false flag and nothing else.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfFightConversation> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		// The count goes out before the entries so Read knows how many key and value pairs to
		// take. It must equal the number of pairs the loop then emits.
		int count = d.Count;
		o.Write(count);
		// Entries are written in the dictionary's enumeration order. Read does not depend on that
		// order, only on each key sitting directly before its value.
		foreach (System.Collections.Generic.KeyValuePair<int, ConfFightConversation> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfFightConversationSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfGallery
public class Dictionary_Int32_ConfGallerySerializer {
	/// <summary>
	/// Uses the same layout as the fight conversation reader, with ConfGallery values. If the
	/// stream ends mid-way, BinaryReader throws EndOfStreamException and no partial dictionary is
	/// returned.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfGallery> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		// Starts as null and is assigned two lines down. Only a true flag reaches this point.
		System.Collections.Generic.Dictionary<int, ConfGallery> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfGallery>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfGallery value = ConfGallerySerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Writes the flag, the count and then each pair. Passing null writes one byte and returns.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfGallery> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfGallery> keyValuePair in d)
		{
			// BinaryWriter writes keys as four little-endian bytes, which is the form ReadInt32
			// expects on the other side. Zero and negative keys round-trip unchanged.
			o.Write(keyValuePair.Key);
			ConfGallerySerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfGiftItem
public class Dictionary_Int32_ConfGiftItemSerializer {
	/// <summary>
	/// A stored count of zero skips the loop and returns an empty, non-null dictionary.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfGiftItem> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfGiftItem> result = null;
		int num = o.ReadInt32();
		// Capacity equals the stored count, so the dictionary does not regrow while the entries
		// are added.
		result = new System.Collections.Generic.Dictionary<int, ConfGiftItem>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfGiftItem value = ConfGiftItemSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Each value is handed to ConfGiftItemSerializer, which appends its own bytes after the key.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfGiftItem> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfGiftItem> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			// The value follows its key with no separator or length prefix. Any change to the
			// record's byte format therefore shifts how the rest of the stream is read.
			ConfGiftItemSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfLeaderSkill
public class Dictionary_Int32_ConfLeaderSkillSerializer {
	/// <summary>
	/// Reads the flag, count, key and value sequence that Write below produces, in that order.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfLeaderSkill> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfLeaderSkill> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfLeaderSkill>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfLeaderSkill value = ConfLeaderSkillSerializer.Read(o);
			// A key that appears twice stops the read with an exception rather than overwriting
			// the first value.
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The dictionary must not change while this runs, because enumerating a Dictionary that is
	/// being modified throws InvalidOperationException.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfLeaderSkill> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfLeaderSkill> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfLeaderSkillSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionAddBuff
public class Dictionary_Int32_ConfMonsterActionAddBuffSerializer {
	/// <summary>
	/// Every reader in this group passes the same shared comparer instance to the new dictionary's
	/// constructor.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionAddBuff> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionAddBuff> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionAddBuff>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionAddBuff value = ConfMonsterActionAddBuffSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// On return the writer sits just past the last value, ready for whatever the caller writes
	/// next.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionAddBuff> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionAddBuff> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionAddBuffSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionAddDebuff
public class Dictionary_Int32_ConfMonsterActionAddDebuffSerializer {
	/// <summary>
	/// Follows the same steps as the add-buff reader, with ConfMonsterActionAddDebuffSerializer
	/// decoding each value.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionAddDebuff> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionAddDebuff> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionAddDebuff>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionAddDebuff value = ConfMonsterActionAddDebuffSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Read restores both null and empty inputs exactly: null comes back as null and empty as
	/// empty.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionAddDebuff> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionAddDebuff> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionAddDebuffSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionAttack
public class Dictionary_Int32_ConfMonsterActionAttackSerializer {
	/// <summary>
	/// The loop runs exactly the stored number of times. Any bytes after the last value are left
	/// unread for the caller.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionAttack> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionAttack> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionAttack>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionAttack value = ConfMonsterActionAttackSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// With three entries, this writes 1 + 4 + 3 × 4 = 17 bytes of flag, count and keys, plus the
	/// bytes the three records take.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionAttack> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionAttack> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionAttackSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionBoardChangeCell
public class Dictionary_Int32_ConfMonsterActionBoardChangeCellSerializer {
	/// <summary>
	/// On each pass the key is read before the value, matching the order Write uses.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardChangeCell> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardChangeCell> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardChangeCell>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionBoardChangeCell value = ConfMonsterActionBoardChangeCellSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The count is taken once from d.Count before the loop and written ahead of the pairs.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardChangeCell> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionBoardChangeCell> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionBoardChangeCellSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionBoardRemoveCell
public class Dictionary_Int32_ConfMonsterActionBoardRemoveCellSerializer {
	/// <summary>
	/// Returns null, an empty dictionary, or one entry per stored pair.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardRemoveCell> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardRemoveCell> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardRemoveCell>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionBoardRemoveCell value = ConfMonsterActionBoardRemoveCellSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The output is meant for Read on this same class. The stream holds no marker saying which
	/// record type follows each key.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardRemoveCell> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionBoardRemoveCell> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionBoardRemoveCellSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionBoardSetCell
public class Dictionary_Int32_ConfMonsterActionBoardSetCellSerializer {
	/// <summary>
	/// Each pass consumes four key bytes and then however many bytes the set-cell record reader
	/// takes.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardSetCell> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardSetCell> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardSetCell>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionBoardSetCell value = ConfMonsterActionBoardSetCellSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Two entries keyed 3 and 5 produce 01, 02 00 00 00, 03 00 00 00, record, 05 00 00 00, record.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionBoardSetCell> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionBoardSetCell> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionBoardSetCellSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionChangeModel
public class Dictionary_Int32_ConfMonsterActionChangeModelSerializer {
	/// <summary>
	/// A false flag returns at once, having consumed only that one byte.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionChangeModel> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionChangeModel> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionChangeModel>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionChangeModel value = ConfMonsterActionChangeModelSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The flag is written even for null so that Read always has one byte to decide on.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionChangeModel> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionChangeModel> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionChangeModelSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionCombineAction
public class Dictionary_Int32_ConfMonsterActionCombineActionSerializer {
	/// <summary>
	/// If a record read throws, no dictionary is returned and the stream position is left inside
	/// the data.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionCombineAction> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionCombineAction> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionCombineAction>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionCombineAction value = ConfMonsterActionCombineActionSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Writes the count before enumerating, so the dictionary must hold the same entries throughout
	/// the loop.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionCombineAction> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionCombineAction> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionCombineActionSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionHealMonster
public class Dictionary_Int32_ConfMonsterActionHealMonsterSerializer {
	/// <summary>
	/// Layout is flag, count, then key and value repeated count times. Five entries mean five key
	/// reads and five record reads.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionHealMonster> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionHealMonster> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionHealMonster>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionHealMonster value = ConfMonsterActionHealMonsterSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// An empty dictionary writes 01 00 00 00 00 and then skips the loop.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionHealMonster> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionHealMonster> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionHealMonsterSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionPolicy
public class Dictionary_Int32_ConfMonsterActionPolicySerializer {
	/// <summary>
	/// Decodes each value with ConfMonsterActionPolicySerializer.Read straight after reading its
	/// key.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionPolicy> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionPolicy> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionPolicy>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionPolicy value = ConfMonsterActionPolicySerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Keys go out through the BinaryWriter Int32 overload, four bytes each, in the same width the
	/// reader uses.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionPolicy> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionPolicy> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionPolicySerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionRemoveBuff
public class Dictionary_Int32_ConfMonsterActionRemoveBuffSerializer {
	/// <summary>
	/// A count of 1 yields a dictionary with a single entry, provided the record read succeeds.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveBuff> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveBuff> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveBuff>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionRemoveBuff value = ConfMonsterActionRemoveBuffSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Emits pairs in enumeration order. Two writes of equal dictionaries may differ in entry
	/// order, yet both read back to the same key and value set.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveBuff> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionRemoveBuff> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionRemoveBuffSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionRemoveDebuff
public class Dictionary_Int32_ConfMonsterActionRemoveDebuffSerializer {
	/// <summary>
	/// A nonzero flag byte of any value counts as present, so bytes written by this class's Write
	/// read back exactly.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveDebuff> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveDebuff> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveDebuff>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionRemoveDebuff value = ConfMonsterActionRemoveDebuffSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// A null dictionary costs one byte. Any other dictionary costs five bytes plus four per key
	/// plus the record bytes.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionRemoveDebuff> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionRemoveDebuff> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionRemoveDebuffSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionSuicide
public class Dictionary_Int32_ConfMonsterActionSuicideSerializer {
	/// <summary>
	/// Reads through the flag, count and pairs in sequence. The returned dictionary is new on every
	/// call.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionSuicide> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionSuicide> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionSuicide>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionSuicide value = ConfMonsterActionSuicideSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Each record is written by ConfMonsterActionSuicideSerializer directly after its key.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionSuicide> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionSuicide> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionSuicideSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonsterActionWait
public class Dictionary_Int32_ConfMonsterActionWaitSerializer {
	/// <summary>
	/// Stops with an exception at the first key that is already present in the result.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonsterActionWait> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonsterActionWait> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonsterActionWait>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfMonsterActionWait value = ConfMonsterActionWaitSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// With a single entry keyed 12, this writes 01, 01 00 00 00, 0C 00 00 00, then the wait
	/// record.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonsterActionWait> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonsterActionWait> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterActionWaitSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfMonster
public class Dictionary_Int32_ConfMonsterSerializer {
	/// <summary>
	/// Builds the monster table. Its entry count is read as a signed 32-bit integer, so at most
	/// int.MaxValue entries can be described.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfMonster> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfMonster> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfMonster>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			// ConfMonsterSerializer.Read must leave the reader at the next key, or the following
			// loop pass reads garbage.
			ConfMonster value = ConfMonsterSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// Writes the monster table in the flag, count and pairs layout that the reader above expects.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfMonster> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfMonster> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfMonsterSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfPurchaseMoney
public class Dictionary_Int32_ConfPurchaseMoneySerializer {
	/// <summary>
	/// Returns null only when the flag byte is zero. Otherwise it always returns a dictionary,
	/// possibly empty.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfPurchaseMoney> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfPurchaseMoney> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfPurchaseMoney>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfPurchaseMoney value = ConfPurchaseMoneySerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The count and keys are both four-byte integers, so the count of entries is bounded by
	/// int.MaxValue.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfPurchaseMoney> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfPurchaseMoney> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfPurchaseMoneySerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfRace
public class Dictionary_Int32_ConfRaceSerializer {
	/// <summary>
	/// Each loop pass adds one entry, so on success the result holds exactly the stored count of
	/// entries.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfRace> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfRace> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfRace>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfRace value = ConfRaceSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The dictionary is only enumerated and never modified by this method.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfRace> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfRace> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfRaceSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfRegion
public class Dictionary_Int32_ConfRegionSerializer {
	/// <summary>
	/// Reads in the same order that the region Write below emits: flag, count, then key and value
	/// pairs.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfRegion> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfRegion> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfRegion>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfRegion value = ConfRegionSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// If an element write throws, the stream is left holding a partial table that Read cannot
	/// parse to the end.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfRegion> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfRegion> keyValuePair in d)
		{
			o.Write(keyValuePair.Key);
			ConfRegionSerializer.Write(o, keyValuePair.Value);
		}
	}
}

/// @@@ Serializer Config.ConfRoleLevel
public class Dictionary_Int32_ConfRoleLevelSerializer {
	/// <summary>
	/// Ten stored entries mean ten ReadInt32 calls for keys, interleaved with ten record reads.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, ConfRoleLevel> Read(System.IO.BinaryReader o)
{
		if (!o.ReadBoolean())
		{
			return null;
		}
		System.Collections.Generic.Dictionary<int, ConfRoleLevel> result = null;
		int num = o.ReadInt32();
		result = new System.Collections.Generic.Dictionary<int, ConfRoleLevel>(num, Singleton<Int32EqualityComparer>.Instance);
		for (int i = 0; i < num; i++)
		{
			int key = o.ReadInt32();
			ConfRoleLevel value = ConfRoleLevelSerializer.Read(o);
			result.Add(key, value);
		}
		return result;
	}

	/// <summary>
	/// The caller should read this data back with Dictionary_Int32_ConfRoleLevelSerializer.Read at
	/// the same stream position where this call began.
	/// </summary>
	public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfRoleLevel> d)
{
		o.Write(d != null);
		if (d == null)
		{
			return;
		}
		int count = d.Count;
		o.Write(count);
		foreach (System.Collections.Generic.KeyValuePair<int, ConfRoleLevel> keyValuePair in d)
		{
			// The key precedes the level record, which is the order Read expects on each loop
			// pass.
			o.Write(keyValuePair.Key);
			ConfRoleLevelSerializer.Write(o, keyValuePair.Value);
		}
	}
}



#endregion


} // namespace
