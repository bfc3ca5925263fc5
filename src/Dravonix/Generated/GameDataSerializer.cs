/*
 * Saves and restores a whole GameData object: a presence flag, then the hasRole bool, then the
 * local, localchange, localfight, net and settings parts, each through its own serializer.
 */
using System.IO;
using UnityEngine;
using Dravonix;
using Dravonix.Generated;
namespace Dravonix.Generated
{
	public class GameDataSerializer
	{
		public static GameData Read(BinaryReader o)
        {
            if (!o.ReadBoolean())
                return null;
            
            GameData d = new GameData();
            // Fields are read in exactly the order Write emits them, and reordering either method
            // would misalign every part that follows.
            d.hasRole = o.ReadBoolean();
            d.local = DataLocalSerializer.Read(o);
            d.localchange = DataLocalChangeSerializer.Read(o);
            d.localfight = DataLocalFightSerializer.Read(o);
            d.net = DataNetSerializer.Read(o);
            d.settings = DataSettingsSerializer.Read(o);
            return d;
        }
		
		public static void Write(BinaryWriter o, GameData d)
        {
            o.Write(d != null);
            if (d == null)
                return;
            
            o.Write(d.hasRole);
            DataLocalSerializer.Write(o, d.local);
            DataLocalChangeSerializer.Write(o, d.localchange);
            DataLocalFightSerializer.Write(o, d.localfight);
            DataNetSerializer.Write(o, d.net);
            DataSettingsSerializer.Write(o, d.settings);
        }
	}
}
