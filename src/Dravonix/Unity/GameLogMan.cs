/*
 * Sets up file logging once at startup and exposes the attached log file. Init applies the
 * configured log level, attaches the first log file that accepts it, may hook first-error copying,
 * then closes the memory log. The state field makes Init run only once and lets reads happen only
 * after a successful attach.
 */
using UnityEngine;
using System.IO;
using System;

namespace Dravonix.Unity {
	/// <summary>
	/// 从配置文件读取Log设置,创建日志,保存日志.
	/// </summary>
	public class GameLogMan : Singleton<GameLogMan> {
		const int MaxLogFailIndex = 10;
		State state;
		string currentLogFile;

		public void Init() {
			if (state == State.NOT_INIT) {
				LogMan.SetLogLevel((LogMan.Tag)AppConfig.boot.log_level);
				if (AttachLogFile()) {
					state = State.SUCCESS;
				} else {
					// FAIL still leaves NOT_INIT, so a failed attach is not retried by a later
					// Init.
					state = State.FAIL;
				}
				// First-error copies are made only in debug builds or the editor, and only when a
				// log file is attached to copy from.
				if (state == State.SUCCESS && IsSaveCrashToPermenentFolder()) {
					LogFirstErrorToFile.Init(currentLogFile, AppConfig.path.ExternalCrashLogFolder);
				}
				CloseMemoryLog();
			}
		}

		public string GetLogFile() {
			return currentLogFile;
		}

		public byte[] ReadCurrentLogFile() {
			if (state == State.SUCCESS) {
				try {
					// FileShare.ReadWrite lets this read open a file that is still held open for
					// writing.
					using (FileStream fs = File.Open(currentLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
						long len = fs.Length;
						byte[] buffer = new byte[len];
						fs.Read(buffer, 0, (int)len);
						return buffer;
					}
				} catch (Exception e) {
					LogMan.Error("GameLogMan ReadLog Fail: {0}", e);
				}
				return null;
			} else {
				return null;
			}
		}

		static bool IsSaveCrashToPermenentFolder() {
			return PlatformInfo.IsDebugBuild || PlatformInfo.IsEditor;
		}

		bool AttachLogFile() {
			// Tries indices 0 to 9 in order and keeps the first file that Attach accepts.
			for (int i = 0; i < MaxLogFailIndex; i++) {
				string filename = AppConfig.path.GetExternalLogFile(i);
				if (LogToFile.Attach(filename)) {
					currentLogFile = filename;
					return true;
				}
			}
			return false;
		}

		void CloseMemoryLog() {
			LogMan.CloseMemoryLog();
		}

		enum State {
			NOT_INIT,
			SUCCESS,
			FAIL,
		}
	}
}
