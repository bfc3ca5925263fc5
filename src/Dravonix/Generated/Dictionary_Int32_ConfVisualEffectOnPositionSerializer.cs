/*
 * Reads and writes a Dictionary<int, ConfVisualEffectOnPosition> in a length-prefixed binary
 * layout: a bool saying whether the dictionary exists, an Int32 count, then key-value pairs with
 * each value passed to ConfVisualEffectOnPositionSerializer.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.Generated;
namespace Dravonix.Generated
{
	public class Dictionary_Int32_ConfVisualEffectOnPositionSerializer
	{
		public static Dictionary<int, ConfVisualEffectOnPosition> Read(BinaryReader o)
        {
            if (!o.ReadBoolean())
                return null;
            
            Dictionary<int, ConfVisualEffectOnPosition> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<int, ConfVisualEffectOnPosition>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; i++)
            {
                int k = o.ReadInt32();
                ConfVisualEffectOnPosition v = ConfVisualEffectOnPositionSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
		
		public static void Write(BinaryWriter o, Dictionary<int, ConfVisualEffectOnPosition> d)
        {
            // A null dictionary is written as a single false byte. For two entries the stream
            // holds true, 2, key, value, key, value.
            o.Write(d != null);
            if (d == null)
                return;
            
            int count = d.Count;
            o.Write(count);
            // Entries are written in the dictionary's enumeration order, and Read inserts them
            // back in that order.
            foreach (KeyValuePair<int, ConfVisualEffectOnPosition> kv in d)
            {
                o.Write(kv.Key);
                ConfVisualEffectOnPositionSerializer.Write(o, kv.Value);
            }
        }
	}
}
