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
            Assert.StartsWith("low disk\r\n", lines[0].msg);
            Assert.Equal(LogMan.Tag.Error, lines[1].tag);
            Assert.Contains("bad", lines[1].msg);
        }

        [Fact]
        public void GameLogReachesTheEngineConsoleFromItsSetting()
        {
            var shown = new List<string>();
            Application.RegisterLogCallback((text, trace, type) => shown.Add(type + ":" + text));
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
            Assert.Equal(new[] { "DungeonAtlas" }, sample.LeakedAssets());
            Object.Destroy(cards.gameObject);
            Object.Destroy(dungeon.gameObject);
            FrameLoop.Tick(0);
            Assert.False(new LeakSample().IsLeaked());
        }

        static string TempFolder()
        {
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
            AppConfig.boot.log_level = LogLevel.Log;
            try
            {
                LogMan.Log("before the file");
                var man = new GameLogMan();
                man.Init();
                LogMan.Verbose("dropped");
                LogMan.Log("after the file");
                Assert.Equal(AppConfig.path.GetExternalLogFile(0), man.GetLogFile());
                string text = Encoding.UTF8.GetString(man.ReadCurrentLogFile());
                Assert.Equal(File.ReadAllText(man.GetLogFile()), text);
                Assert.Matches(@"(?m)^\d+:\d\d:\d\d\.\d{3} Log \[\d+\] before the file\r?$", text);
                Assert.True(text.IndexOf("before the file") < text.IndexOf("after the file"));
                Assert.DoesNotContain("dropped", text);
                var second = new GameLogMan();
                second.Init();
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
                LogFirstErrorToFile.Init(log, Path.Combine(folder, "crash"));
                LogMan.Error("first");
                LogMan.Error("second");
                string text = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "crash"))));
                Assert.StartsWith("earlier line\nError stack: \r\n", text);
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
            CrashReport.reports = new[] { new CrashReport { time = new System.DateTime(2024, 1, 5, 9, 7, 3), text = "native crash" } };
            try
            {
                CrashReportLog.SaveCrashReports();
                Assert.Empty(CrashReport.reports);
                Assert.Equal("native crash", File.ReadAllText(Assert.Single(Directory.GetFiles(AppConfig.path.ExternalLogFolder))));
            }
            finally
            {
                Directory.Delete(AppConfig.path_context.external_folder, true);
                AppConfig.path_context.external_folder = old;
                CrashReport.reports = pending;
            }
        }

        [Fact]
        public void FightValidationFailIsUploadedAndTheSuccessIsShown()
        {
            ConfigAndSaveTests.LoadShippedData();
            var server = new global::GameServer(Application.streamingAssetsPath);
            server.Start("127.0.0.1", 0);
            string url = Config.serverconst.log_server_url;
            Config.serverconst.log_server_url = "http://127.0.0.1:" + (server.Port + 1) + "/log";
            string name = System.Guid.NewGuid().ToString("N") + ".rep";
            string uploads = Path.Combine(Application.streamingAssetsPath, "log", "uploads");
            bool done = false;
            try
            {
                for (GameObject old; (old = GameObject.Find("MessageBox")) != null; old.SetActive(false)) { }
                Co.Start(GameLogSender.SendFightValidationFail(name, new byte[] { 1, 2, 3 }), () => done = true);
                Assert.NotNull(GameObject.Find("Loading"));
                GameObject box = null;
                for (int i = 0; i < 2000 && (box = GameObject.Find("MessageBox")) == null; i++)
                {
                    Frame();
                }
                Assert.Equal("The log was sent. Thank you!", box.transform.Find("Text").GetComponent<UILabel>().text);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Assert.Single(Directory.GetFiles(uploads, "*_" + name))));
                GameObject.Find("Ok").SendMessage("OnClick");
                Frame();
                Assert.True(done);
                Assert.Null(GameObject.Find("Loading"));
                Assert.Null(GameObject.Find("MessageBox"));
            }
            finally
            {
                Config.serverconst.log_server_url = url;
                server.Stop();
                foreach (string file in Directory.Exists(uploads) ? Directory.GetFiles(uploads, "*_" + name) : new string[0])
                {
                    File.Delete(file);
                }
            }
        }

        // A frame as the game's start object runs it.
        static void Frame()
        {
            Bean<LogSender>.Instance.Update();
            Co.Update();
            FrameLoop.Tick(0.01f);
            System.Threading.Thread.Sleep(2);
        }
    }
}
