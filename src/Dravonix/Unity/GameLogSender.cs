/*
 * Uploads logs to the log server from coroutines while a loading indicator shows, then tells the
 * player whether the upload worked. The bug-report path reads the current log through GameLogMan,
 * and the fight-validation path uploads a replay buffer it is given. Both go through LogSender,
 * whose callback sets the success flag behind the final message.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravonix.Unity {
	public class GameLogSender {

		static readonly IUIStaticMessageItem loading = new IUIStaticMessageItem(
			IUIStaticMessageItem.Reason.Commit);

		public static void SendLogAsBugReport () {
			Co.Start(SendCurrentLog("report_log.txt"), null);
		}

		public static System.Collections.IEnumerator SendFightValidationFail (string filename, byte[] replay) {
			Bean<UiDialogMan>.Instance.BeginLoading(loading, false);
			bool success = false;
			try {
				yield return Bean<LogSender>.Instance.SendLog(new LogSender.LogFiles[] { new LogSender.LogFiles (filename, replay) },
					Config.serverconst.log_server_url, (o) => {
					success = o;
				});
				Bean<UiDialogMan>.Instance.EndLoading(loading);
			} finally {
				Bean<UiDialogMan>.Instance.EndLoading(loading);
			}

			yield return Bean<UiDialogMan>.Instance.ShowMessage(success ? Locale.L ("mainmenu.sendlog.success") : Locale.L ("mainmenu.sendlog.fail")).Wait ();
		}

		static System.Collections.IEnumerator SendCurrentLog(string filename) {
			var log = Singleton<GameLogMan>.Instance.ReadCurrentLogFile();
			// A null read, which happens when no log file is attached or reading failed, ends the
			// coroutine with no message.
			if (log != null) {
				bool success = false;
				try {
					Bean<UiDialogMan>.Instance.BeginLoading(loading, false);
					yield return Bean<LogSender>.Instance.SendLog(new LogSender.LogFiles[] { new LogSender.LogFiles (filename, log) },
						Config.serverconst.log_server_url, (o) => {
							success = o;
						});
				} finally {
					Bean<UiDialogMan>.Instance.EndLoading(loading);
				}
				yield return Bean<UiDialogMan>.Instance.ShowMessage(success ? Locale.L ("mainmenu.sendlog.success") : Locale.L ("mainmenu.sendlog.fail")).Wait ();
			}
		}
	}
}
