/*
 * Posts log files to a URL as a multipart form and reports each result through a callback. SendLog
 * starts the request and queues it. The callbacks fire only when Update runs and finds the request
 * done, so Update has to be called regularly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Dravonix.Unity {
	public class LogSender : Bean<LogSender> {
		readonly List<LogState> pendingWWWs = new List<LogState>();

		public void Update() {
			RemoveFinishedLogs();
		}

		/// <summary>
		/// Sends the log.
		/// </summary>
		/// <returns>The log.</returns>
		/// <param name="files">Files.</param>
		/// <param name="url">URL.</param>
		/// <param name="onFinish">On finish.</param>
		public WWW SendLog(LogFiles[] files, string url, Action<bool> onFinish) {
			WWWForm form = new WWWForm();
			foreach (var logfile in files) {
				// Every file goes under the same form field, fileUpload, with its own filename.
				form.AddBinaryData("fileUpload", logfile.content, logfile.filename);
			}
			var www = new WWW(url, form);
			AddPending(www, onFinish);
			return www;
		}

		private void RemoveFinishedLogs() {
			if (pendingWWWs.Count > 0) {
				foreach (var state in pendingWWWs) {
					if (state.www.isDone) {
						// A non-null error reports false to the callback; a finished request with
						// no error reports true. A null callback is skipped.
						if (state.www.error != null) {
							LogMan.Warning("Send log failed: {0}", state.www.error);
							if (state.onFinish != null) {
								state.onFinish(false);
							}
						} else {
							LogMan.Log("Send log successed");
							if (state.onFinish != null) {
								state.onFinish(true);
							}
						}
					}
				} 
				// Finished entries are removed after the loop, because removing from a list inside
				// its foreach would throw.
				pendingWWWs.RemoveAll(o => o.www.isDone);
			}
		}

		void AddPending(WWW www, Action<bool> onFinish) {
			pendingWWWs.Add(new LogState() { www = www, onFinish = onFinish });
		}

		class LogState {
			public WWW www;
			public Action<bool> onFinish;
		}

		public class LogFiles {
			public string filename;
			public byte[] content;

			public LogFiles(string filename, byte[] content) {
				this.filename = filename;
				this.content = content;
			}
		}
	}
}
