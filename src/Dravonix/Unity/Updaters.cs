/*
 * Two coroutine updaters run against an update server URL. AppUpdater reads client.txt and, when a
 * newer client is listed, starts the SDK download and fails. ResourceUpdater compares the server's
 * files list with the local one and downloads each line that differs. Both report through
 * IsFailed, Result and Progress, which the caller reads while or after the coroutine runs.
 * UIUpdateMessageItem holds a delegate to whichever updater it was given and appends that
 * updater's live Progress to its message text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The wait of a client or resource update, showing its progress.
    /// </summary>
    public class UIUpdateMessageItem : IUIStaticMessageItem
    {
        /// <summary>
        /// The empty default lets Text work before any SetUpdater call.
        /// </summary>
        private Func<string> progress = () => string.Empty;

        public UIUpdateMessageItem() : base(Reason.Update)
        {
        }

        public void SetUpdater(AppUpdater updater)
        {
            progress = () => updater.Progress;
        }

        public void SetUpdater(ResourceUpdater updater)
        {
            progress = () => updater.Progress;
        }

        public override string Text
        {
            get { return base.Text + " " + progress(); }
        }
    }

    /// <summary>
    /// Asks the update server for the client version. Its client.txt holds key=value lines:
    /// client (the newest version), download (where it is), redirect (send this client to the test
    /// servers). A newer client is downloaded through the SDK and fails this update.
    /// </summary>
    public class AppUpdater
    {
        private readonly string url;

        public AppUpdater(string url)
        {
            this.url = url;
            Progress = string.Empty;
            // A null or empty URL counts as a network failure from the moment the updater is made.
            if (string.IsNullOrEmpty(url))
            {
                IsFailed = true;
                Result = Result.UpdateFail_Network;
            }
        }

        public bool IsFailed { get; private set; }
        public bool Redirect { get; private set; }
        public Result Result { get; private set; }
        public string Progress { get; private set; }

        public IEnumerator UpdateFromServer()
        {
            WWW www = new WWW(url + "/client.txt");
            yield return www;
            if (www.error != null)
            {
                LogMan.Warning("Client update: {0}", www.error);
                IsFailed = true;
                Result = Result.UpdateFail_Network;
                yield break;
            }
            // Each line is trimmed and split at its first '=' only, so "a=b=c" gives key "a" and
            // value "b=c". Lines with no '=' are dropped.
            Dictionary<string, string> info = www.text.Split('\n').Select(l => l.Trim().Split(new[] { '=' }, 2))
                .Where(kv => kv.Length == 2).ToDictionary(kv => kv[0], kv => kv[1]);
            // Only the presence of the redirect key matters; its value is never read.
            Redirect = info.ContainsKey("redirect");
            string latest;
            // The versions are compared character by character as strings, so "1.3" is newer than
            // "1.2". When the file has no client key, nothing is installed and the update does not
            // fail.
            if (info.TryGetValue("client", out latest) && string.CompareOrdinal(latest, Bean<SDKMan>.Instance.ClientVersion) > 0)
            {
                Progress = latest;
                // When no download key is given, the update server's own URL is handed to the SDK.
                Bean<SDKMan>.Instance.DownloadAndInstall(info.ContainsKey("download") ? info["download"] : url);
                IsFailed = true;
                Result = Result.UpdateFail_NewClient;
            }
        }
    }

    /// <summary>
    /// Brings the external folder's resources up to the update server's: each line of the
    /// server's files list (path and hash) that the local list lacks is downloaded.
    /// </summary>
    public class ResourceUpdater
    {
        private readonly string folder;
        private readonly string url;

        public ResourceUpdater(string externalFolder, string url)
        {
            folder = externalFolder;
            this.url = url;
            Progress = string.Empty;
            if (string.IsNullOrEmpty(url))
            {
                IsFailed = true;
                Result = Result.UpdateFail_Network;
            }
        }

        public bool IsFailed { get; private set; }
        public bool HasFileChange { get; private set; }
        public Result Result { get; private set; }
        public string Progress { get; private set; }

        public IEnumerator UpdateFromServer()
        {
            string listFile = AppConfig.path.GetVersionFile(folder);
            WWW list = new WWW(url + "/" + Path.GetFileName(listFile));
            yield return list;
            if (list.error != null)
            {
                IsFailed = true;
                Result = Result.UpdateFail_Network;
                yield break;
            }
            // Lines are compared whole, so a changed hash on the same path counts as a change.
            // When there is no local list, every server line is new.
            HashSet<string> local = new HashSet<string>(File.Exists(listFile) ? File.ReadAllLines(listFile) : new string[0]);
            string[] changed = list.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !local.Contains(l)).ToArray();
            for (int i = 0; i < changed.Length; i++)
            {
                // Progress reads "2/5" while the second of five changed files is being fetched.
                Progress = string.Format("{0}/{1}", i + 1, changed.Length);
                // The path is the text before the first space or tab. From "ui/a.png 3f2c" it
                // takes "ui/a.png".
                string file = changed[i].Split(' ', '\t')[0];
                WWW www = new WWW(url + "/" + file);
                yield return www;
                // A failed download stops the run before the local list is rewritten, so the next
                // run fetches all the changed lines again.
                if (www.error != null)
                {
                    IsFailed = true;
                    Result = Result.UpdateFail_Network;
                    yield break;
                }
                string target = Path.Combine(folder, file);
                // Creates any subfolders the path names before the file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, www.bytes);
                HasFileChange = true;
            }
            // The local list is replaced with the server's only after every download has
            // succeeded.
            File.WriteAllText(listFile, list.text);
        }
    }
}
