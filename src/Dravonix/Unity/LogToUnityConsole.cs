/*
 * Mirrors LogMan lines to the Unity console, filtered by the editor debug level. Errors and
 * warnings use the matching Unity log calls.
 */
using UnityEngine;

namespace Dravonix.Unity {
	/// <summary>
	/// dispatch log info to unity console
	/// </summary>
	public class LogToUnityConsole {

		const string logFormat = "{0:H:mm:ss.fffffff}[{2}] {1}";

		public static void Init() {
			LogMan.EventReceiveLog += OnLog;
		}

		static void OnLog(LogLine log) {
			if (AppConfig.editor_debug.unityConsoleLog == LogMan.Tag.None) {
				return;
			}

			// Tags below the configured level are skipped.
			if (log.tag < AppConfig.editor_debug.unityConsoleLog) {
				return;
			}

			// Prints the time, then the thread in brackets, then the message, or the tag name when
			// the message is null.
			string line = string.Format(logFormat, log.time, log.msg ?? log.tag.ToString(), log.thread);
			if (log.tag == LogMan.Tag.Error) {
				Debug.LogError(line);
			} else if (log.tag == LogMan.Tag.Warning) {
				Debug.LogWarning(line);
			} else {
				Debug.Log(line);
			}
		}
	}
}
