// Stand-in for the Unity engine (not Unity itself): web requests over loopback HTTP or from files,
// crash reports (none on this desktop) and stack traces.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            content.Add(new ByteArrayContent(contents), fieldName, fileName);
        }
    }

    /// <summary>
    /// A GET of the url, or a POST of the form; a file:// url or a plain path reads the file. Yield
    /// it in a coroutine to wait for it.
    /// </summary>
    public sealed class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly Task<byte[]> request;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                request = form == null ? http.GetByteArrayAsync(url) : Post(url, form);
            }
            else
            {
                request = File.ReadAllBytesAsync(url.StartsWith("file://") ? url.Substring(7) : url);
            }
        }

        private static async Task<byte[]> Post(string url, WWWForm form)
        {
            HttpResponseMessage response = await http.PostAsync(url, form.content);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        public string url { get; private set; }

        // The frame in which the request was first seen ended, -1 before.
        private int endFrame = -1;

        /// <summary>
        /// As in the engine, a request's end shows from the next frame on, to all who look alike.
        /// </summary>
        public bool isDone
        {
            get
            {
                if (endFrame < 0 && request.IsCompleted)
                {
                    endFrame = Time.frameCount;
                }
                return endFrame >= 0 && Time.frameCount > endFrame;
            }
        }

        /// <summary>
        /// Null unless the request failed.
        /// </summary>
        public string error
        {
            get { return request.IsFaulted ? request.Exception.GetBaseException().Message : (request.IsCanceled ? "canceled" : null); }
        }

        public byte[] bytes
        {
            get { return isDone && error == null ? request.Result : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }
    }

    public sealed class CrashReport
    {
        /// <summary>
        /// The crash reports the engine kept; a desktop player keeps none.
        /// </summary>
        public static CrashReport[] reports = new CrashReport[0];

        public DateTime time;
        public string text;

        public void Remove()
        {
            reports = Array.FindAll(reports, r => r != this);
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
