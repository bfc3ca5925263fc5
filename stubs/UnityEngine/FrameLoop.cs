// Stand-in for the Unity engine (not Unity itself): the frame loop that Unity's player would run,
// the clock, the yield instructions and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One Tick is one frame: the clock moves on, new behaviours get Start, then every running
    /// behaviour gets Update and LateUpdate, then destroyed objects go.
    /// </summary>
    public static class FrameLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        public static void Tick(float realDeltaTime)
        {
            Time.Advance(realDeltaTime);
            var frame = behaviours.ToArray();
            foreach (MonoBehaviour b in frame)
            {
                if (!b.started && b.IsRunning)
                {
                    b.started = true;
                    b.SendMessageToSelf("Start");
                }
            }
            foreach (MonoBehaviour b in frame)
            {
                if (b.started && b.IsRunning)
                {
                    b.SendMessageToSelf("Update");
                }
            }
            foreach (MonoBehaviour b in frame)
            {
                if (b.started && b.IsRunning)
                {
                    b.SendMessageToSelf("LateUpdate");
                }
            }
            while (pendingDestroy.Count > 0)
            {
                var dead = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in dead)
                {
                    o.DestroyNow();
                }
            }
        }
    }

    public static class Time
    {
        private static float scale = 1f;

        /// <summary>
        /// Scaled seconds since the start.
        /// </summary>
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance(float realDeltaTime)
        {
            frameCount++;
            realtimeSinceStartup += realDeltaTime;
            deltaTime = realDeltaTime * scale;
            time += deltaTime;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A wait that is over when keepWaiting turns false, checked once a frame.
    /// </summary>
    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// Waits in scaled time, counted from when it is made.
    /// </summary>
    public sealed class WaitForSeconds : CustomYieldInstruction
    {
        private readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }

        public override bool keepWaiting
        {
            get { return Time.time < until; }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    /// <summary>
    /// Unity's console: each message goes to standard error, the player's log, and to the
    /// callback that Application.RegisterLogCallback set.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Write(message, "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, "", LogType.Error);
        }

        public static void LogException(Exception e)
        {
            Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }

        private static void Write(object message, string stackTrace, LogType type)
        {
            Console.Error.WriteLine("{0}: {1}", type, message);
            Application.LogCallback callback = Application.logCallback;
            if (callback != null)
            {
                callback(message == null ? "Null" : message.ToString(), stackTrace, type);
            }
        }
    }
}
