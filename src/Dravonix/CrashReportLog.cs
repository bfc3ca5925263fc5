/*
 * Writes Unity's pending crash reports to the external log folder, one file per report, and
 * removes each report once its file is written. SaveCrashReports walks CrashReport.reports and
 * hands each one to SaveCrashReport; a failure is logged and the loop moves on to the next report.
 */
using UnityEngine;
using System.IO;
using System;

namespace Dravonix {
	public static class CrashReportLog {
		/// <summary>
		/// Saves the crash report to file.
		/// </summary>
		/// <param name="report">Report.</param>
		public static void SaveCrashReport(CrashReport report) {
			// The file is named from the report's time in ticks, as Crash<ticks>.log, so reports
			// with different times get different files.
			string filename = Path.Combine(AppConfig.path.ExternalLogFolder,
				"Crash" + report.time.Ticks + ".log");
			FileUtils.CreateParentDirectoryIfNeed(filename);
			using (StreamWriter stream = new StreamWriter(filename)) {
				stream.Write(report.text);
			}
		}

		/// <summary>
		/// Saves the crash reports to file.
		/// </summary>
		public static void SaveCrashReports() {
			using (new OProfiler("Save crash report")) {
				if (CrashReport.reports != null && CrashReport.reports.Length > 0) {
					foreach (var report in CrashReport.reports) {
						try {
							LogMan.Log("Save Crash report at " + report.time + ": " + report.text);
							SaveCrashReport(report);
							// Remove runs only after the write succeeded, so a report whose save
							// threw stays in the list for a later call.
							report.Remove();
						} catch (Exception ex) {
							LogMan.Log("Cannot save crash report: " + ex.Message + "\n" + ex.StackTrace);
						}
					}
				}
			}
		}
	}

}
