using UnityEngine;

namespace Dravonix.Unity {
	/// <summary>
	/// Dispatch unity console info via LogMan
	/// </summary>
	public static class UnityConsoleToLog {
		const string FormatString = "{0}\r\n{1}";

		/// <summary>
		/// Redirects the unity logs to log man.
		/// </summary>
		public static void RedirectUnityLogs() {
			Application.RegisterLogCallback(new Application.LogCallback(OnApplicationLog));
		}

		static void OnApplicationLog(string condition, string trace, LogType type) {
			// Uses CRLF line breaks to match the other log output.
			string stacktrace = trace.Replace("\n", "\r\n");
			switch (type) {
				case LogType.Log:
					LogMan.Log(FormatString, condition, stacktrace);
					break;
				case LogType.Warning:
					LogMan.Warning(FormatString, condition, stacktrace);
					break;
				// Error, Assert and Exception all go to the error log.
				default:
					LogMan.Error(FormatString, condition, stacktrace);
					break;
			}
		}
	}
}
