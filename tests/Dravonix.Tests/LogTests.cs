using System.Collections.Generic;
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
    }
}
