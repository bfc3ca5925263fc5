/*
 * Looks up an animation state by name and returns its clip length, or 0 with a warning when it is
 * absent.
 */
using UnityEngine;

namespace Dravonix.Unity {
	public class AnimationUtil {

		/// <summary>
		/// for: animation[name]
		/// </summary>
		public static float GetAnimationTime(Animation anim, string name) {
			var state = anim[name];
			if (state != null) {
				return state.length;
			} else {
				LogMan.Warning("{0} do not contain animation named {1}", anim.name, name);
				return 0;
			}
		}
	}
}
