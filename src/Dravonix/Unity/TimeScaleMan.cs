/*
 * Combines named time-scale controllers into Unity's Time.timeScale, which is set to the product
 * of all current controller scales. Changing a controller's scale or removing a controller
 * recomputes the product, and Scale lerps one controller over a duration measured in real time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Dravonix.Unity {
	public class TimeScaleMan : Bean<TimeScaleMan> {
		readonly Dictionary<string, Controller> controllers = new Dictionary<string, Controller>(Singleton<stringEqualityComparer>.Instance);

		/// <summary>
		/// Retrieve controller by name, create if not exists
		/// </summary>
		public Controller GetController (string name) {
			if (controllers.ContainsKey(name)) {
				return controllers[name];
			} else {
				// A new controller starts at 1, so adding it leaves the product unchanged and no
				// refresh is needed.
				return controllers[name] = new Controller();
			}
		}

		/// <summary>
		/// Remove bye name
		/// </summary>
		public void RemoveController (string name) {
			controllers.Remove(name);
			RefreshTimeScale();
		}

		// Recalculator time scale and set to Time.timeScale
		private void RefreshTimeScale () {
			// Starts from 1, so with no controllers the scale is 1; controllers at 0.5 and 0.2
			// give 0.1.
			Time.timeScale = controllers.Values.Aggregate(1f, (current, controller) => current * controller.TimeScale);
		}

		/// <summary>
		/// Lerp scale for controller
		/// </summary>
		public IEnumerator Scale(string controllerName, float toScale, float realDuration) {
			var ct = GetController(controllerName);
			var from = ct.TimeScale;
			var t = Time.time;
			var s = realDuration;
			while (s > 0) {
				var d = Time.time - t;
				t = Time.time;

				// Dividing the scaled time step by the current scale gives real seconds, so 0.01
				// at scale 0.5 counts as 0.02, and the duration stays in real time even while the
				// scale changes.
				s -= d / Time.timeScale;

				ct.TimeScale = Mathf.Lerp(from, toScale, (realDuration - s) / realDuration);
				yield return null;
			}
		}

		public class Controller {
			float timeScale = 1f;

			public float TimeScale {
				get { return timeScale; }
				set { 
					// Only an actual change triggers a refresh, which goes through the shared
					// TimeScaleMan instance.
					if (timeScale != value) {
						timeScale = value;
						Bean<TimeScaleMan>.Instance.RefreshTimeScale();
					}
				}
			}
		}
	}
}
