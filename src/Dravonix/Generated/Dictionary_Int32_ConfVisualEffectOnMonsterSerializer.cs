/*
 * Turns an int-keyed dictionary of ConfVisualEffectOnMonster values into a binary stream and back:
 * a presence flag, then an entry count, then each key followed by its value as written by
 * ConfVisualEffectOnMonsterSerializer. Read must consume exactly what Write produced, in the same
 * order.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.Generated;
namespace Dravonix.Generated
{
	public class Dictionary_Int32_ConfVisualEffectOnMonsterSerializer
	{
		public static Dictionary<int, ConfVisualEffectOnMonster> Read(BinaryReader o)
        {
            if (!o.ReadBoolean())
                return null;
            
            Dictionary<int, ConfVisualEffectOnMonster> d = null;
            int count = o.ReadInt32();
            // The count read from the stream presizes the dictionary, and a negative count makes
            // the constructor throw.
            d = new Dictionary<int, ConfVisualEffectOnMonster>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; i++)
            {
                int k = o.ReadInt32();
                ConfVisualEffectOnMonster v = ConfVisualEffectOnMonsterSerializer.Read(o);
                // Add throws on a repeated key, so a stream with duplicate keys fails instead of
                // overwriting.
                d.Add(k, v);
            }
            return d;
        }
		
		public static void Write(BinaryWriter o, Dictionary<int, ConfVisualEffectOnMonster> d)
        {
            o.Write(d != null);
            if (d == null)
                return;
            
            int count = d.Count;
            o.Write(count);
            foreach (KeyValuePair<int, ConfVisualEffectOnMonster> kv in d)
            {
                o.Write(kv.Key);
                ConfVisualEffectOnMonsterSerializer.Write(o, kv.Value);
            }
        }
	}
}
