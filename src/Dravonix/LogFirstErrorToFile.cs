/*
 * Keeps a copy of the current log file the first time an Error-tagged line is logged, with the
 * stack at that moment appended. Init must run first, to hook LogMan and store the source file and
 * the target folder. After the first error, every later line is ignored.
 */
using UnityEngine;
using System.IO;
using System;

namespace Dravonix {
	public class LogFirstErrorToFile {
		const string SaveToFile = "{0}/error_{1:yyyy.MM.dd.H_mm_ss}.log";
		static bool hasError = false;
		static string currentLogFile;
		static string folder;

		public static void Init(string currentLogFile, string folder) {
			LogMan.EventReceiveLog += OnLog;
			LogFirstErrorToFile.currentLogFile = currentLogFile;
			LogFirstErrorToFile.folder = folder;
		}

		static void OnLog(LogLine log) {
			if (hasError) {
				return;
			}

			switch (log.tag) {
				case LogMan.Tag.Error:
					// The flag is set before copying, so errors logged during the copy return
					// early instead of re-entering.
					hasError = true;
					OnFirstError();
					break;
				default:
					break;
			}
		}

		static void OnFirstError() {
			if (File.Exists(currentLogFile)){
				FileUtils.CreateDirectoryIfNeed(folder);
				string filename = GetErrorFileName();
				File.Copy(currentLogFile, filename);
				// The copy is opened for appending, so the stack goes after the copied log text,
				// with line ends changed to CRLF.
				using (StreamWriter sw = File.AppendText(filename)) {
					sw.Write("Error stack: \r\n");
					sw.Write(StackTraceUtility.ExtractStackTrace().Replace("\n", "\r\n"));
				}
			}
		}

		static string GetErrorFileName() {
			return string.Format(SaveToFile, folder, DateTime.Now);
		}

	}
}
