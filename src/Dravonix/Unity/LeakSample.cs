using UnityEngine;
using System;
using System.Linq;

namespace Dravonix.Unity {
	/// <summary>
	/// Debug tool, use it to sample memory&asset leak at particular point
	/// </summary>
	public class LeakSample {
		static readonly string[] staticAtlases = new string[]{"Cards1",
			"Cards2","Cards3","Items"};
		readonly string[] leakedAtlases;

		public LeakSample ()
		{
			// Snapshot taken once at construction; atlases loaded afterwards are not seen, so
			// create a new sample at each point to check.
			var allAtlases = Resources.FindObjectsOfTypeAll (typeof (UIAtlas));
			leakedAtlases = allAtlases.Select (o => o as UIAtlas).Where (o => !IsStaticAtals (o))
				.Select (o => o.name).ToArray ();
		}

		/// <summary>
		/// Is Leak Asset there
		/// </summary>
		public bool IsLeaked ()
		{
			return leakedAtlases.Length > 0;
		}

		/// <summary>
		/// When asset leak, call this to know what was leaked ( asset names )
		/// </summary>
		public string[] LeakedAssets ()
		{
			return leakedAtlases;
		}

		bool IsStaticAtals (UIAtlas uiAtlas)
		{
			// A null entry counts as static so it is never reported and its name is never read.
			if (uiAtlas == null) {
				return true;
			}

			return Array.IndexOf (staticAtlases, uiAtlas.name) != -1;
		}
	}
}
