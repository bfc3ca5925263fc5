/*
 * Reads and writes int-keyed dictionaries of configuration records (boards, buffs, buff effects,
 * cards and card growth) through BinaryReader and BinaryWriter. Each class has a static Read and
 * Write that share one layout: a presence boolean, an Int32 entry count, then each entry as an
 * Int32 key followed by whatever the matching per-type value serializer emits. The stream carries
 * no type tags or lengths, so Read must consume exactly the bytes and order that Write produced.
 * If any value serializer reads a different number of bytes than it wrote, every later read in the
 * stream is misaligned. A null dictionary and an empty one stay distinct on the wire.
 */
namespace Dravonix.Generated
{
	
	/// <summary>
	/// Worked layout: for a dictionary holding one entry with key 7, Write emits byte 1 (true),
	/// then 01 00 00 00 (count 1, little-endian), then 07 00 00 00 (the key), then the bytes
	/// ConfBoardSerializer.Write produces for the value; a null dictionary is the single byte 0.
	/// </summary>
	public class Dictionary_Int32_ConfBoardSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBoard> Read(System.IO.BinaryReader o)
		{
			
			// The presence flag is read first, so a null dictionary consumes exactly one byte and
			// leaves the stream at the next field.
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBoard> result = null;
			int num = o.ReadInt32();
			// The capacity comes straight from the stream count, so it is allocated before any
			// entry is read. A count of 0 yields an empty, non-null dictionary, and a negative
			// count makes the constructor throw ArgumentOutOfRangeException.
			result = new System.Collections.Generic.Dictionary<int, ConfBoard>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// The value is read right after its key because Write emits them in that order;
				// swapping the two reads would misalign the stream.
				ConfBoard value = ConfBoardSerializer.Read(o);
				// Add, not the indexer, is used, so a stream repeating a key throws
				// ArgumentException instead of silently keeping the last value.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBoard> d)
		{
			// The flag is written whether or not d is null, so Read always finds one boolean
			// before anything else.
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// The count is written before the entries because Read sizes its loop from it; it
			// matches the enumerated pairs only while d is not modified, and a change during the
			// foreach throws InvalidOperationException.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBoard> current in d)
			{
				o.Write(current.Key);
				ConfBoardSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Same layout as the board dictionary serializer, with values delegated to
	/// ConfBuffEffectAttackPlayerSerializer; Read expects the reader to be positioned exactly on
	/// the presence flag.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectAttackPlayerSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectAttackPlayer> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectAttackPlayer> result = null;
			// If the stream ends before the count or any later entry is complete, BinaryReader
			// throws EndOfStreamException and no partial dictionary is returned.
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectAttackPlayer>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// Whatever bytes this call consumes decide where the next key is read, so its
				// layout must match ConfBuffEffectAttackPlayerSerializer.Write exactly.
				ConfBuffEffectAttackPlayer value = ConfBuffEffectAttackPlayerSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectAttackPlayer> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// Example: two entries give a header of byte 1 and 02 00 00 00, five bytes before the
			// first key.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectAttackPlayer> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectAttackPlayerSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Pairs ConfBuffEffectAttack values with Int32 keys using the shared flag, count and
	/// key-then-value layout.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectAttackSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectAttack> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectAttack> result = null;
			int num = o.ReadInt32();
			// Keys are compared with the comparer from Singleton<Int32EqualityComparer>.Instance
			// instead of the dictionary's default comparer.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectAttack>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectAttack value = ConfBuffEffectAttackSerializer.Read(o);
				// A repeated key in the stream throws here, and the entries read so far are lost
				// with the unfinished dictionary.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectAttack> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			// Entries are written in the dictionary's enumeration order, and Read re-adds them in
			// that same order.
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectAttack> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectAttackSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Int32-keyed ConfBuffEffectBoardChangeCell dictionaries use the same flag, count and entry
	/// sequence.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectBoardChangeCellSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeCell> Read(System.IO.BinaryReader o)
		{
			
			// A false flag returns null without reading a count, which matches Write stopping
			// right after the flag.
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeCell> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeCell>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectBoardChangeCell value = ConfBuffEffectBoardChangeCellSerializer.Read(o);
				// Each key is added with the value read just after it, so key i always pairs with
				// value i from the stream.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeCell> d)
		{
			// Write emits false for null and true otherwise, so the null case costs one byte and
			// no count.
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectBoardChangeCell> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectBoardChangeCellSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Handles ConfBuffEffectBoardChangeSelectedCell values keyed by Int32, in the same order as
	/// the sibling serializers.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectBoardChangeSelectedCellSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeSelectedCell> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeSelectedCell> result = null;
			int num = o.ReadInt32();
			// The loop runs exactly num times; with num equal to 3 it reads three key and value
			// pairs, 12 bytes of keys plus the three value encodings.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeSelectedCell>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectBoardChangeSelectedCell value = ConfBuffEffectBoardChangeSelectedCellSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardChangeSelectedCell> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// An empty non-null dictionary writes byte 1 and a zero count, five bytes in all, and
			// reads back as empty rather than null.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectBoardChangeSelectedCell> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectBoardChangeSelectedCellSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Serializes ConfBuffEffectBoardRemoveCell values under Int32 keys; values are read and
	/// written only through ConfBuffEffectBoardRemoveCellSerializer.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectBoardRemoveCellSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardRemoveCell> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardRemoveCell> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardRemoveCell>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// The returned value is stored as is; this loop neither checks nor replaces what
				// the value serializer returns.
				ConfBuffEffectBoardRemoveCell value = ConfBuffEffectBoardRemoveCellSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardRemoveCell> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectBoardRemoveCell> current in d)
			{
				// The key goes out as a 4-byte Int32 ahead of the value, matching the ReadInt32
				// that Read performs first.
				o.Write(current.Key);
				ConfBuffEffectBoardRemoveCellSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfBuffEffectBoardSetCell dictionaries follow the same wire layout, so they can sit between
	/// other fields in one stream.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectBoardSetCellSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardSetCell> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardSetCell> result = null;
			int num = o.ReadInt32();
			// The count read here is both the initial capacity and the loop bound; the dictionary
			// holds exactly that many entries unless a duplicate key throws.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardSetCell>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectBoardSetCell value = ConfBuffEffectBoardSetCellSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectBoardSetCell> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// The count is taken from d.Count once, before enumeration begins.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectBoardSetCell> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectBoardSetCellSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Int32 keys map to ConfBuffEffectChangeCellStore values, encoded with the presence flag and
	/// entry count header.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectChangeCellStoreSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellStore> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellStore> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellStore>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// This must come after the key read and before the next loop pass, because the
				// value bytes sit between consecutive keys.
				ConfBuffEffectChangeCellStore value = ConfBuffEffectChangeCellStoreSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellStore> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// A null d returned above means no count is written; Read relies on that by skipping
			// the count when the flag is false.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectChangeCellStore> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectChangeCellStoreSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Handles ConfBuffEffectChangeCellWeight values with the Int32 key, presence flag and count
	/// layout.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectChangeCellWeightSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellWeight> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				// Null is returned as soon as the flag is false, so callers must handle a null
				// dictionary as well as an empty one.
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellWeight> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellWeight>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectChangeCellWeight value = ConfBuffEffectChangeCellWeightSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeCellWeight> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// Worked size: with four entries the header is 5 bytes and the keys add 16, plus the
			// bytes of each value encoding.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectChangeCellWeight> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectChangeCellWeightSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfBuffEffectChangeProperty dictionaries keyed by Int32 use the same round-trip format as
	/// the other classes here.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectChangePropertySerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeProperty> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeProperty> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeProperty>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// If this value serializer throws, the exception propagates and the stream is left
				// partway through the entry.
				ConfBuffEffectChangeProperty value = ConfBuffEffectChangePropertySerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectChangeProperty> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectChangeProperty> current in d)
			{
				// Keys are written as raw Int32 values, so negative keys round-trip unchanged.
				o.Write(current.Key);
				ConfBuffEffectChangePropertySerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Reads and writes Int32-keyed ConfBuffEffectCombineEffect values with the shared flag, count
	/// and pair encoding.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectCombineEffectSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectCombineEffect> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectCombineEffect> result = null;
			int num = o.ReadInt32();
			// The equality comparer passed here also governs duplicate detection during the Add
			// calls below.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectCombineEffect>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectCombineEffect value = ConfBuffEffectCombineEffectSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectCombineEffect> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectCombineEffect> current in d)
			{
				// Writing the key before the value keeps the pair order that Read expects.
				o.Write(current.Key);
				ConfBuffEffectCombineEffectSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfBuffEffectDisableAttack dictionaries are written and read with the same layout as the
	/// neighbouring serializers.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectDisableAttackSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableAttack> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableAttack> result = null;
			int num = o.ReadInt32();
			// A zero count skips the loop and returns an empty dictionary created with the shared
			// key comparer.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableAttack>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectDisableAttack value = ConfBuffEffectDisableAttackSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableAttack> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// The count goes out as a little-endian Int32, which is the form ReadInt32 expects on
			// the reading side.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectDisableAttack> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectDisableAttackSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Int32 keys and ConfBuffEffectDisableDrop values use the presence flag, count and key-value
	/// sequence.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectDisableDropSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableDrop> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableDrop> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableDrop>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectDisableDrop value = ConfBuffEffectDisableDropSerializer.Read(o);
				// An exception from Add stops the read with the stream already past this entry's
				// key and value.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectDisableDrop> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectDisableDrop> current in d)
			{
				o.Write(current.Key);
				// Values are handed to ConfBuffEffectDisableDropSerializer.Write on the same
				// writer, so its bytes follow the key directly.
				ConfBuffEffectDisableDropSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Handles ConfBuffEffectHealPlayer values in the shared Int32-keyed dictionary format.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectHealPlayerSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectHealPlayer> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectHealPlayer> result = null;
			int num = o.ReadInt32();
			// The capacity comes from the stream, so a large count reserves its storage before the
			// first entry is read.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectHealPlayer>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectHealPlayer value = ConfBuffEffectHealPlayerSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectHealPlayer> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			// Changing d while this loop runs throws InvalidOperationException after the count has
			// already been written, leaving a truncated stream.
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectHealPlayer> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectHealPlayerSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Serializes ConfBuffEffectPreventDeath dictionaries with the same header and key-then-value
	/// entries.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectPreventDeathSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectPreventDeath> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectPreventDeath> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectPreventDeath>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// The value is read with the same reader, so its bytes lie between this key and
				// the next.
				ConfBuffEffectPreventDeath value = ConfBuffEffectPreventDeathSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectPreventDeath> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			// Using the count captured before the loop keeps the header equal to the entries
			// written, as long as d does not change.
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectPreventDeath> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectPreventDeathSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Int32-keyed ConfBuffEffectStopSkillCd records use the shared flag, count and pair encoding.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectStopSkillCdSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectStopSkillCd> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				// Returning here consumes only the flag byte, matching a null written by Write.
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectStopSkillCd> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectStopSkillCd>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectStopSkillCd value = ConfBuffEffectStopSkillCdSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectStopSkillCd> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectStopSkillCd> current in d)
			{
				// Each key is written before its value, mirroring the ReadInt32 and then value
				// read on the reading side.
				o.Write(current.Key);
				ConfBuffEffectStopSkillCdSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfBuffEffectTranscolor dictionaries use the same round-trip layout as the other effect
	/// serializers.
	/// </summary>
	public class Dictionary_Int32_ConfBuffEffectTranscolorSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuffEffectTranscolor> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuffEffectTranscolor> result = null;
			int num = o.ReadInt32();
			// A negative count from a corrupted stream makes this constructor throw
			// ArgumentOutOfRangeException before any entry is read.
			result = new System.Collections.Generic.Dictionary<int, ConfBuffEffectTranscolor>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuffEffectTranscolor value = ConfBuffEffectTranscolorSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuffEffectTranscolor> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// Example: an empty dictionary writes count 0, and Read rebuilds it as an empty
			// dictionary rather than null.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuffEffectTranscolor> current in d)
			{
				o.Write(current.Key);
				ConfBuffEffectTranscolorSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Int32 keys mapped to ConfBuff values, with each value encoded by ConfBuffSerializer between
	/// consecutive keys.
	/// </summary>
	public class Dictionary_Int32_ConfBuffSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfBuff> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfBuff> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfBuff>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfBuff value = ConfBuffSerializer.Read(o);
				// Entries are added in stream order, which is the enumeration order of the
				// dictionary that was written.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfBuff> d)
		{
			// The flag byte is 1 for a present dictionary and 0 for null, since BinaryWriter
			// stores a bool as one byte.
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfBuff> current in d)
			{
				o.Write(current.Key);
				ConfBuffSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Handles ConfCardEvolve values with the Int32-keyed flag, count and pair layout.
	/// </summary>
	public class Dictionary_Int32_ConfCardEvolveSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfCardEvolve> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfCardEvolve> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfCardEvolve>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				// Value decoding is left entirely to ConfCardEvolveSerializer; this loop handles
				// only keys and the count.
				ConfCardEvolve value = ConfCardEvolveSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfCardEvolve> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfCardEvolve> current in d)
			{
				o.Write(current.Key);
				// Writing through the same writer keeps the value bytes directly after its key.
				ConfCardEvolveSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfCard dictionaries keyed by Int32 round-trip in the same format as the other card tables.
	/// </summary>
	public class Dictionary_Int32_ConfCardSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfCard> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfCard> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfCard>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfCard value = ConfCardSerializer.Read(o);
				// A duplicate key in the stream throws ArgumentException here, so Read never
				// returns a partial card table.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfCard> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// The count is written before any pair, so a reader knows how many key reads to
			// perform.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfCard> current in d)
			{
				o.Write(current.Key);
				ConfCardSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// Serializes ConfCardSkill values under Int32 keys with the shared presence flag and count
	/// header.
	/// </summary>
	public class Dictionary_Int32_ConfCardSkillSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfCardSkill> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfCardSkill> result = null;
			int num = o.ReadInt32();
			// With a count of 2, the loop reads key, value, key, value in that order and nothing
			// more.
			result = new System.Collections.Generic.Dictionary<int, ConfCardSkill>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfCardSkill value = ConfCardSkillSerializer.Read(o);
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfCardSkill> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// Count and entries are written back to back with no separator, which the loop in Read
			// depends on.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfCardSkill> current in d)
			{
				o.Write(current.Key);
				ConfCardSkillSerializer.Write(o, current.Value);
			}
		}
	}
	
	/// <summary>
	/// ConfCardStandardGrow dictionaries use the same flag, count and key-then-value layout as
	/// every other class in this namespace.
	/// </summary>
	public class Dictionary_Int32_ConfCardStandardGrowSerializer
	{
		
		public static System.Collections.Generic.Dictionary<int, ConfCardStandardGrow> Read(System.IO.BinaryReader o)
		{
			
			if (!o.ReadBoolean())
			{
				return null;
			}
			System.Collections.Generic.Dictionary<int, ConfCardStandardGrow> result = null;
			int num = o.ReadInt32();
			result = new System.Collections.Generic.Dictionary<int, ConfCardStandardGrow>(num, Singleton<Int32EqualityComparer>.Instance);
			for(int i = 0; i < num; i++)
			{
				int key = o.ReadInt32();
				ConfCardStandardGrow value = ConfCardStandardGrowSerializer.Read(o);
				// A stream that ends partway through the values throws EndOfStreamException from
				// this call or the next key read.
				result.Add(key, value);
			}
			return result;
		}
		
		public static void Write(System.IO.BinaryWriter o, System.Collections.Generic.Dictionary<int, ConfCardStandardGrow> d)
		{
			o.Write(d != null);
			if (d == null)
			{
				return;
			}
			int count = d.Count;
			// After the last pair nothing more is written, so the writer is left right after this
			// dictionary for the next field.
			o.Write(count);
			foreach (System.Collections.Generic.KeyValuePair<int, ConfCardStandardGrow> current in d)
			{
				o.Write(current.Key);
				ConfCardStandardGrowSerializer.Write(o, current.Value);
			}
		}
	}
}
