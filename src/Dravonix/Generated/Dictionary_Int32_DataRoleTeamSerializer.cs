/*
 * Stores an int-keyed map of DataRoleTeam objects using the same flag, count and pair layout as
 * the other dictionary serializers, passing each team value to DataRoleTeamSerializer.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.Generated;
namespace Dravonix.Generated
{
	public class Dictionary_Int32_DataRoleTeamSerializer
	{
		public static Dictionary<int, DataRoleTeam> Read(BinaryReader o)
        {
            // A false flag means Write was given null, so null is returned and nothing more is
            // read for this map.
            if (!o.ReadBoolean())
                return null;
            
            Dictionary<int, DataRoleTeam> d = null;
            int count = o.ReadInt32();
            d = new Dictionary<int, DataRoleTeam>(count, Singleton<Int32EqualityComparer>.Instance);
            for (int i = 0; i < count; i++)
            {
                int k = o.ReadInt32();
                DataRoleTeam v = DataRoleTeamSerializer.Read(o);
                d.Add(k, v);
            }
            return d;
        }
		
		public static void Write(BinaryWriter o, Dictionary<int, DataRoleTeam> d)
        {
            o.Write(d != null);
            if (d == null)
                return;
            
            int count = d.Count;
            // The count goes first so that Read knows how many pairs to consume before the next
            // field in the stream begins.
            o.Write(count);
            foreach (KeyValuePair<int, DataRoleTeam> kv in d)
            {
                o.Write(kv.Key);
                DataRoleTeamSerializer.Write(o, kv.Value);
            }
        }
	}
}
