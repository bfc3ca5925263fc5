/*
 * Checks the ways between the game log (LogMan) and the engine. Engine console messages reach the
 * log with a matching tag, and game lines reach the console from a set level. The log file keeps
 * lines logged before it opened, the first error copies the log with its stack, a leak sample
 * names inactive atlases, and pending crash reports are saved as files. Tests that change
 * AppConfig or static lists put the old values back in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class LogTests
    {
        [Fact]
        public void EngineConsoleReachesTheGameLogByWeight()
        {
            var lines = new List<LogLine>();
            // Held in a variable so the same delegate can be removed.
            System.Action<LogLine> listen = lines.Add;
            LogMan.EventReceiveLog += listen;
            try
            {
                UnityConsoleToLog.RedirectUnityLogs();
                Debug.LogWarning("low disk");
                Debug.LogException(new System.InvalidOperationException("bad"));
            }
            finally
            {
                LogMan.EventReceiveLog -= listen;
            }
            Assert.Equal(LogMan.Tag.Warning, lines[0].tag);
            // The warning text comes first, followed by \r\n and whatever else the redirect adds.
            Assert.StartsWith("low disk\r\n", lines[0].msg);
            Assert.Equal(LogMan.Tag.Error, lines[1].tag);
            Assert.Contains("bad", lines[1].msg);
        }

        [Fact]
        public void GameLogReachesTheEngineConsoleFromItsSetting()
        {
            var shown = new List<string>();
            Application.RegisterLogCallback((text, trace, type) => shown.Add(type + ":" + text));
            // With the console threshold at Warning, the plain Log line is not shown and only the
            // error reaches the callback.
            AppConfig.editor_debug.unityConsoleLog = LogMan.Tag.Warning;
            try
            {
                LogToUnityConsole.Init();
                LogMan.Log("routine");
                LogMan.Error("broken {0}", 1);
            }
            finally
            {
                AppConfig.editor_debug.unityConsoleLog = LogMan.Tag.None;
                Application.RegisterLogCallback(null);
            }
            Assert.Single(shown);
            Assert.StartsWith("Error:", shown[0]);
            Assert.EndsWith("broken 1", shown[0]);
        }

        [Fact]
        public void LeakSampleNamesTheAtlasesThatAreNotResident()
        {
            var cards = new GameObject("Cards1").AddComponent<UIAtlas>();
            var dungeon = new GameObject("DungeonAtlas").AddComponent<UIAtlas>();
            dungeon.gameObject.SetActive(false);
            var sample = new LeakSample();
            Assert.True(sample.IsLeaked());
            // The active Cards1 atlas is not reported. The deactivated one is.
            Assert.Equal(new[] { "DungeonAtlas" }, sample.LeakedAssets());
            Object.Destroy(cards.gameObject);
            Object.Destroy(dungeon.gameObject);
            // Unity defers Destroy, so a frame tick lets it finish before the fresh sample.
            FrameLoop.Tick(0);
            Assert.False(new LeakSample().IsLeaked());
        }

        static string TempFolder()
        {
            // A new GUID each call gives every test its own folder.
            return Path.Combine(Path.GetTempPath(), "dravonix-" + System.Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void GameLogFileHoldsTheMemoryLogAndLaterLinesAndIsReadBack()
        {
            string old = AppConfig.path_context.external_folder;
            LogLevel level = AppConfig.boot.log_level;
            // Kept to the end of the run: the files stay attached to the log.
            string folder = TempFolder();
            System.AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (Directory.Exists(folder)) Directory.Delete(folder, true); };
            AppConfig.path_context.external_folder = folder;
            // At level Log, Log lines reach the file and Verbose lines do not.
            AppConfig.boot.log_level = LogLevel.Log;
            try
            {
                // Logged before the manager exists, yet expected in the file.
                LogMan.Log("before the file");
                var man = new GameLogMan();
                man.Init();
                LogMan.Verbose("dropped");
                LogMan.Log("after the file");
                Assert.Equal(AppConfig.path.GetExternalLogFile(0), man.GetLogFile());
                string text = Encoding.UTF8.GetString(man.ReadCurrentLogFile());
                Assert.Equal(File.ReadAllText(man.GetLogFile()), text);
                // Each line has a time, the level, a number in brackets and the text, for example
                // "0:00:01.250 Log [3] before the file".
                Assert.Matches(@"(?m)^\d+:\d\d:\d\d\.\d{3} Log \[\d+\] before the file\r?$", text);
                Assert.True(text.IndexOf("before the file") < text.IndexOf("after the file"));
                Assert.DoesNotContain("dropped", text);
                var second = new GameLogMan();
                second.Init();
                // A second manager takes the next file index, 1, instead of reusing file 0.
                Assert.Equal(AppConfig.path.GetExternalLogFile(1), second.GetLogFile());
            }
            finally
            {
                LogMan.SetLogLevel(LogMan.Tag.Verbose);
                AppConfig.boot.log_level = level;
                AppConfig.path_context.external_folder = old;
            }
        }

        [Fact]
        public void FirstErrorCopiesTheLogWithItsStackOnce()
        {
            string folder = TempFolder();
            string log = Path.Combine(folder, "game.log");
            Directory.CreateDirectory(folder);
            File.WriteAllText(log, "earlier line\n");
            try
            {
                // Init is given the live log path and the folder for copies.
                LogFirstErrorToFile.Init(log, Path.Combine(folder, "crash"));
                LogMan.Error("first");
                LogMan.Error("second");
                // The second error makes no second copy, so exactly one file exists.
                string text = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "crash"))));
                // The copy starts with the old log text, then the "Error stack:" header.
                Assert.StartsWith("earlier line\nError stack: \r\n", text);
                // The stack names this test method, the caller of the first error.
                Assert.Contains(nameof(FirstErrorCopiesTheLogWithItsStackOnce), text);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PendingCrashReportIsSavedIntoTheLogFolderAndRemoved()
        {
            string old = AppConfig.path_context.external_folder;
            CrashReport[] pending = CrashReport.reports;
            AppConfig.path_context.external_folder = TempFolder();
            // Replaces the pending reports with one known report. The finally block restores the
            // old array.
            CrashReport.reports = new[] { new CrashReport { time = new System.DateTime(2024, 1, 5, 9, 7, 3), text = "native crash" } };
            try
            {
                CrashReportLog.SaveCrashReports();
                // Saving empties the pending list.
                Assert.Empty(CrashReport.reports);
                // The saved file holds only the report text.
                Assert.Equal("native crash", File.ReadAllText(Assert.Single(Directory.GetFiles(AppConfig.path.ExternalLogFolder))));
            }
            finally
            {
                Directory.Delete(AppConfig.path_context.external_folder, true);
                AppConfig.path_context.external_folder = old;
                CrashReport.reports = pending;
            }
        }
    }
}
