/*
 * Converts dictionaries keyed by Int32 to a flat binary record and back. Each class handles one
 * value type through a static Read and Write pair. Write emits a presence flag, then the entry
 * count, then each key followed by the value produced by the matching per-type serializer. Read
 * walks the same sequence in the same order and rebuilds the dictionary with the comparer from
 * Singleton<Int32EqualityComparer>.Instance. The record has no length prefix or terminator, so
 * Read relies on the count and on each nested serializer consuming exactly what its Write
 * produced. The classes keep no state between calls.
 */
using System.IO;
using System.Collections.Generic;
using Dravonix;

namespace Dravonix.Generated
{
    /// <summary>
    /// Every class below follows this layout and differs only in the value type and the nested
    /// serializer. A change to the format therefore has to be made in all of them, and in Read and
    /// Write together.
    /// </summary>
    public class Dictionary_Int32_ConfSceneSerializer
    {
        public Dictionary_Int32_ConfSceneSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfScene> Read(BinaryReader o)
        {
            // A false flag means Write was given null and wrote nothing more, so Read stops here
            // and returns null without reading a count.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfScene> d = null;
            int count = o.ReadInt32();
            // The count also serves as initial capacity, so for count 12 the dictionary is sized
            // once and does not grow while the loop adds entries.
            d = new Dictionary<System.Int32, ConfScene>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfScene v = Dravonix.Generated.ConfSceneSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfScene> d)
        {
            // Write(bool) emits a single byte, 1 for a dictionary and 0 for null, which
            // ReadBoolean consumes in Read.
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfScene> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSceneSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectAddBuffSerializer
    {
        public Dictionary_Int32_ConfSkillEffectAddBuffSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectAddBuff> Read(BinaryReader o)
        {
            // Worked sizes: null gives 1 byte, and an empty dictionary gives 5 bytes, the flag
            // plus a four-byte count of zero. Each entry then adds 4 key bytes plus its value's
            // bytes.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectAddBuff> d = null;
            int count = o.ReadInt32();
            // A negative count, which only a malformed stream can hold, makes the Dictionary
            // constructor throw ArgumentOutOfRangeException before any entry is read.
            d = new Dictionary<System.Int32, ConfSkillEffectAddBuff>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectAddBuff v = Dravonix.Generated.ConfSkillEffectAddBuffSerializer.Read(o);
                // Add throws ArgumentException when the comparer finds k already present, so a
                // repeated key aborts the read instead of overwriting the earlier value.
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectAddBuff> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectAddBuff> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectAddBuffSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectAddDebuffSerializer
    {
        public Dictionary_Int32_ConfSkillEffectAddDebuffSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectAddDebuff> Read(BinaryReader o)
        {
            // When the stream ends before the flag, the count or any key, BinaryReader throws
            // EndOfStreamException and the partly filled dictionary is discarded.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectAddDebuff> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectAddDebuff>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                // The nested Read advances this same reader, so the next key is taken from
                // wherever that call stops. If the nested Read and Write disagree on length, every
                // later read is shifted.
                ConfSkillEffectAddDebuff v = Dravonix.Generated.ConfSkillEffectAddDebuffSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectAddDebuff> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // Changing d while this loop runs makes the enumerator throw
            // InvalidOperationException, and the bytes already written stay in the stream.
            foreach(KeyValuePair<System.Int32, ConfSkillEffectAddDebuff> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectAddDebuffSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    /// <summary>
    /// No fields are declared and the empty constructor sets nothing; both methods are static, so
    /// no instance is needed.
    /// </summary>
    public class Dictionary_Int32_ConfSkillEffectAttackPlayerSerializer
    {
        public Dictionary_Int32_ConfSkillEffectAttackPlayerSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectAttackPlayer> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectAttackPlayer> d = null;
            // Example: the bytes 01 then 02 00 00 00 give a true flag and count 2, so the loop
            // below runs twice.
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectAttackPlayer>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectAttackPlayer v = Dravonix.Generated.ConfSkillEffectAttackPlayerSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectAttackPlayer> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectAttackPlayer> kvp in d)
            {
                // kvp.Key is an Int32, so this picks the Write(int) overload and emits exactly
                // four little-endian bytes, the form ReadInt32 expects.
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectAttackPlayerSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectAttackSerializer
    {
        public Dictionary_Int32_ConfSkillEffectAttackSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectAttack> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectAttack> d = null;
            // Count 0 is valid: the dictionary is created empty, the loop body never runs, and the
            // caller gets an empty, non-null dictionary rather than null.
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectAttack>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectAttack v = Dravonix.Generated.ConfSkillEffectAttackSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectAttack> d)
        {
            o.Write(d != null);
            // Returning here leaves the writer just past the single flag byte, which is all Read
            // needs to produce null.
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // Entries go out in the dictionary's enumeration order, which Dictionary does not
            // specify, so equal contents can yield different bytes. Read does not depend on that
            // order.
            foreach(KeyValuePair<System.Int32, ConfSkillEffectAttack> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectAttackSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectCardAttackSerializer
    {
        public Dictionary_Int32_ConfSkillEffectCardAttackSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectCardAttack> Read(BinaryReader o)
        {
            // A three-entry record reads as flag, count 3, key, value, key, value, key, value,
            // with no separator between entries.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectCardAttack> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectCardAttack>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectCardAttack v = Dravonix.Generated.ConfSkillEffectCardAttackSerializer.Read(o);
                // Each Add inserts one entry or throws, so when the loop finishes d.Count equals
                // count.
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectCardAttack> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            // The count is the signed Int32 taken from d.Count, written as four bytes and read
            // back by ReadInt32 as the same value.
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectCardAttack> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectCardAttackSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectChangeCellSerializer
    {
        public Dictionary_Int32_ConfSkillEffectChangeCellSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectChangeCell> Read(BinaryReader o)
        {
            // The flag is checked before the count because a null record has no count field;
            // reading one anyway would consume bytes of whatever follows.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectChangeCell> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectChangeCell>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                // Trace for count 1: after the flag and count, the bytes 05 00 00 00 give k = 5,
                // and the rest of the entry belongs to the value.
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectChangeCell v = Dravonix.Generated.ConfSkillEffectChangeCellSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectChangeCell> d)
        {
            // o is not checked, so a null writer makes this first call throw
            // NullReferenceException before anything is written.
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectChangeCell> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectChangeCellSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectCombineEffectSerializer
    {
        public Dictionary_Int32_ConfSkillEffectCombineEffectSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectCombineEffect> Read(BinaryReader o)
        {
            // Read moves o past exactly one record, so dictionaries written back to back are read
            // by calling Read the same number of times in the same order.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectCombineEffect> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectCombineEffect>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                // If the nested Read throws, the exception propagates out of this method and the
                // reader is left partway through the record.
                ConfSkillEffectCombineEffect v = Dravonix.Generated.ConfSkillEffectCombineEffectSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectCombineEffect> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            // For 300 entries the count bytes are 2C 01 00 00, since BinaryWriter writes Int32
            // little-endian.
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectCombineEffect> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectCombineEffectSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectHealPlayerSerializer
    {
        public Dictionary_Int32_ConfSkillEffectHealPlayerSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectHealPlayer> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectHealPlayer> d = null;
            // The count is a signed Int32, so no record can announce more than 2,147,483,647
            // entries.
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectHealPlayer>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                // Each iteration consumes four key bytes plus one value record; with count 4 the
                // keys take 16 bytes in all.
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectHealPlayer v = Dravonix.Generated.ConfSkillEffectHealPlayerSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectHealPlayer> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectHealPlayer> kvp in d)
            {
                // Total size is 5 + 4·count bytes plus the value bytes. For four entries that is 5
                // + 4·4 = 21 bytes before the values.
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectHealPlayerSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectRemoveCellSerializer
    {
        public Dictionary_Int32_ConfSkillEffectRemoveCellSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectRemoveCell> Read(BinaryReader o)
        {
            // No byte length is stored for the record; its end is known only by reading every
            // entry in turn.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectRemoveCell> d = null;
            int count = o.ReadInt32();
            // count here is both the capacity hint and the exact number of entries the loop reads.
            d = new Dictionary<System.Int32, ConfSkillEffectRemoveCell>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSkillEffectRemoveCell v = Dravonix.Generated.ConfSkillEffectRemoveCellSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectRemoveCell> d)
        {
            // The flag is written even for a dictionary with no entries, so an empty dictionary
            // reads back as empty, not null.
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectRemoveCell> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectRemoveCellSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSkillEffectSetCellSerializer
    {
        public Dictionary_Int32_ConfSkillEffectSetCellSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSkillEffectSetCell> Read(BinaryReader o)
        {
            // ReadBoolean treats any nonzero byte as true, so only a zero flag leads to the null
            // return.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSkillEffectSetCell> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfSkillEffectSetCell>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                // The value is read after its key, mirroring Write, which sends the key first and
                // then the value.
                ConfSkillEffectSetCell v = Dravonix.Generated.ConfSkillEffectSetCellSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSkillEffectSetCell> d)
        {
            o.Write(d != null);
            if (d == null) return;
            // Count is read once into a local before enumeration begins. Read trusts it, so the
            // number of pairs written below must match it.
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSkillEffectSetCell> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSkillEffectSetCellSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfSpecialItemSerializer
    {
        public Dictionary_Int32_ConfSpecialItemSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfSpecialItem> Read(BinaryReader o)
        {
            // Read returns a new dictionary on each call; it keeps no reference to it and caches
            // nothing between calls.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfSpecialItem> d = null;
            int count = o.ReadInt32();
            // A very large count reserves that capacity before the first key is read. If the data
            // then runs out, the loop ends with EndOfStreamException.
            d = new Dictionary<System.Int32, ConfSpecialItem>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfSpecialItem v = Dravonix.Generated.ConfSpecialItemSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfSpecialItem> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfSpecialItem> kvp in d)
            {
                // A key of -1 is written as FF FF FF FF and read back as -1; negative keys
                // round-trip like any other.
                o.Write(kvp.Key);
                Dravonix.Generated.ConfSpecialItemSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfTaskSerializer
    {
        public Dictionary_Int32_ConfTaskSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTask> Read(BinaryReader o)
        {
            // Empty-dictionary bytes are 01 00 00 00 00, five in all. Read returns an empty
            // dictionary for them and returns null only for a leading 00.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTask> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfTask>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfTask v = Dravonix.Generated.ConfTaskSerializer.Read(o);
                // The key is matched through the comparer passed at construction, not through
                // int's default equality, and this includes the duplicate check in Add.
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTask> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfTask> kvp in d)
            {
                o.Write(kvp.Key);
                // ConfTaskSerializer.Write owns the value's layout; this loop only places its
                // output after each four-byte key.
                Dravonix.Generated.ConfTaskSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfTeamMemberReplaceSerializer
    {
        public Dictionary_Int32_ConfTeamMemberReplaceSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTeamMemberReplace> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTeamMemberReplace> d = null;
            // The four count bytes follow the flag directly; with count 256 they are 00 01 00 00.
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfTeamMemberReplace>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfTeamMemberReplace v = Dravonix.Generated.ConfTeamMemberReplaceSerializer.Read(o);
                // A failure in Add or in the nested Read leaves part of the record already
                // consumed, so the reader is not positioned at the next record.
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTeamMemberReplace> d)
        {
            o.Write(d != null);
            // Only the flag is written for null, keeping that record one byte long.
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfTeamMemberReplace> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfTeamMemberReplaceSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    /// <summary>
    /// Handles dictionaries of ConfTeamSlotOpenLevel. Its flag, count and key bytes are laid out
    /// the same as for the other value types in this file.
    /// </summary>
    public class Dictionary_Int32_ConfTeamSlotOpenLevelSerializer
    {
        public Dictionary_Int32_ConfTeamSlotOpenLevelSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTeamSlotOpenLevel> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTeamSlotOpenLevel> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfTeamSlotOpenLevel>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfTeamSlotOpenLevel v = Dravonix.Generated.ConfTeamSlotOpenLevelSerializer.Read(o);
                // Entries are added in stream order, which is the order in which Write enumerated
                // them.
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTeamSlotOpenLevel> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            // Write performs no length check on d, and a dictionary's Count always fits the Int32
            // field.
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfTeamSlotOpenLevel> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfTeamSlotOpenLevelSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfTopListBonusSerializer
    {
        public Dictionary_Int32_ConfTopListBonusSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTopListBonus> Read(BinaryReader o)
        {
            // A single zero byte is a complete record for null, and Read consumes just that byte.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTopListBonus> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfTopListBonus>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                // ReadInt32 takes the next four bytes as a little-endian Int32, the layout
                // Write(int) gives kvp.Key.
                System.Int32 k = o.ReadInt32();
                ConfTopListBonus v = Dravonix.Generated.ConfTopListBonusSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTopListBonus> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // Iterating KeyValuePair entries writes key and value together, so each key stays next
            // to its own value in the stream.
            foreach(KeyValuePair<System.Int32, ConfTopListBonus> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfTopListBonusSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfTopListSerializer
    {
        public Dictionary_Int32_ConfTopListSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTopList> Read(BinaryReader o)
        {
            // Read and Write here share no state, so bytes produced by Write on one stream can be
            // read from another stream holding the same bytes.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTopList> d = null;
            int count = o.ReadInt32();
            // Example: count 7 preallocates room for seven entries, and the loop reads 28 key
            // bytes plus seven value records.
            d = new Dictionary<System.Int32, ConfTopList>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfTopList v = Dravonix.Generated.ConfTopListSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTopList> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            // The count written here is the only way Read learns how many pairs to consume, so it
            // must come before the first key.
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfTopList> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfTopListSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfTutorialSerializer
    {
        public Dictionary_Int32_ConfTutorialSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfTutorial> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfTutorial> d = null;
            // After a true flag the count is mandatory; a stream holding only the flag byte ends
            // in EndOfStreamException here.
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfTutorial>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfTutorial v = Dravonix.Generated.ConfTutorialSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfTutorial> d)
        {
            o.Write(d != null);
            // Returning before the count is what lets Read tell null from empty by the first byte
            // alone.
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfTutorial> kvp in d)
            {
                o.Write(kvp.Key);
                // ConfTutorialSerializer.Write is called once per key, so a value object stored
                // under several keys is passed to it once for each.
                Dravonix.Generated.ConfTutorialSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfVipSerializer
    {
        public Dictionary_Int32_ConfVipSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfVip> Read(BinaryReader o)
        {
            // The flag is consumed in every case, so a null record still advances the reader by
            // one byte.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfVip> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfVip>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                // A key of int.MaxValue, 2,147,483,647, arrives as FF FF FF 7F and is stored
                // unchanged.
                System.Int32 k = o.ReadInt32();
                ConfVip v = Dravonix.Generated.ConfVipSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfVip> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // The order of entries is left to Dictionary's enumerator; Read rebuilds the same
            // key-to-value mapping whatever that order is.
            foreach(KeyValuePair<System.Int32, ConfVip> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfVipSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfVisualEffectFlySerializer
    {
        public Dictionary_Int32_ConfVisualEffectFlySerializer()
        {
        }

        public static Dictionary<System.Int32, ConfVisualEffectFly> Read(BinaryReader o)
        {
            // Read needs the reader positioned at the start of a record written by this class's
            // Write; starting elsewhere misreads the flag and count.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfVisualEffectFly> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfVisualEffectFly>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                // ConfVisualEffectFlySerializer.Read decides how many bytes the value takes; this
                // loop keeps no count of bytes.
                ConfVisualEffectFly v = Dravonix.Generated.ConfVisualEffectFlySerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfVisualEffectFly> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // Ten entries give 5 + 40 = 45 bytes of flag, count and keys, plus the value bytes.
            foreach(KeyValuePair<System.Int32, ConfVisualEffectFly> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfVisualEffectFlySerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfVisualEffectGroupSerializer
    {
        public Dictionary_Int32_ConfVisualEffectGroupSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfVisualEffectGroup> Read(BinaryReader o)
        {
            // Returning null here, rather than an empty dictionary, hands callers the same null
            // that was passed to Write.
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfVisualEffectGroup> d = null;
            int count = o.ReadInt32();
            // The explicit capacity avoids rehashing while entries are added. The comparer
            // argument sets how keys are matched but does not affect the byte format.
            d = new Dictionary<System.Int32, ConfVisualEffectGroup>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfVisualEffectGroup v = Dravonix.Generated.ConfVisualEffectGroupSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfVisualEffectGroup> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            // The loop writes exactly count pairs because it enumerates the same dictionary whose
            // Count was written, provided d is not changed meanwhile.
            foreach(KeyValuePair<System.Int32, ConfVisualEffectGroup> kvp in d)
            {
                o.Write(kvp.Key);
                Dravonix.Generated.ConfVisualEffectGroupSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    public class Dictionary_Int32_ConfVisualEffectOnBoardSerializer
    {
        public Dictionary_Int32_ConfVisualEffectOnBoardSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfVisualEffectOnBoard> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfVisualEffectOnBoard> d = null;
            int count = o.ReadInt32();
            // Passing count as capacity does not limit the dictionary; it is only the starting
            // size.
            d = new Dictionary<System.Int32, ConfVisualEffectOnBoard>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                // Keys are read one per entry, always immediately before that entry's value.
                System.Int32 k = o.ReadInt32();
                ConfVisualEffectOnBoard v = Dravonix.Generated.ConfVisualEffectOnBoardSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfVisualEffectOnBoard> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfVisualEffectOnBoard> kvp in d)
            {
                // Key and value both go to the same writer o, so the caller receives the whole
                // record in one stream.
                o.Write(kvp.Key);
                Dravonix.Generated.ConfVisualEffectOnBoardSerializer.Write(o, kvp.Value);
            };
        }
    }
}

namespace Dravonix.Generated
{
    /// <summary>
    /// Handles Dictionary&lt;int, ConfVisualEffectOnCard&gt;; Read and Write here must stay
    /// byte-for-byte mirrors of each other.
    /// </summary>
    public class Dictionary_Int32_ConfVisualEffectOnCardSerializer
    {
        public Dictionary_Int32_ConfVisualEffectOnCardSerializer()
        {
        }

        public static Dictionary<System.Int32, ConfVisualEffectOnCard> Read(BinaryReader o)
        {
            if (!o.ReadBoolean()) return null;
            Dictionary<System.Int32, ConfVisualEffectOnCard> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<System.Int32, ConfVisualEffectOnCard>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; ++i) 
            {
                System.Int32 k = o.ReadInt32();
                ConfVisualEffectOnCard v = Dravonix.Generated.ConfVisualEffectOnCardSerializer.Read(o);
                d.Add(k, v);
            }
            // On success the reader stands at the first byte after the last value, ready for
            // whatever record follows.
            return d;
        }
        public static void Write(BinaryWriter o, Dictionary<System.Int32, ConfVisualEffectOnCard> d)
        {
            o.Write(d != null);
            if (d == null) return;
            int count = d.Count;
            o.Write(count);
            foreach(KeyValuePair<System.Int32, ConfVisualEffectOnCard> kvp in d)
            {
                o.Write(kvp.Key);
                // Write leaves o positioned after the last value, and flushing or closing the
                // writer is left to the caller.
                Dravonix.Generated.ConfVisualEffectOnCardSerializer.Write(o, kvp.Value);
            };
        }
    }
}
