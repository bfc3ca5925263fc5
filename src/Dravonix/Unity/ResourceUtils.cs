/*
 * Copies or unpacks bundled resource files into the external data folder on device and checks them
 * at startup. ExtractResourceFiles drives the flow. On Android, native code unzips files one at a
 * time; on iPhone, version files are compared, old entries cleared, and each file copied or
 * LZMA-extracted with ver.txt last. CheckMissingFiles may then end the app through Os.UserQuit,
 * and finally the revision file is read into ResourceMan. Both extraction paths publish progress
 * in ResourceMan and yield after about 200 ms of work.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Linq;

namespace Dravonix.Unity {

	/// <summary>
	/// Resource utility class
	/// </summary>
	public class ResourceUtils {
		/// <summary>
		/// Gets the file list of target folder
		/// </summary>
		/// <returns>The list.</returns>
		/// <param name="folder">Folder.</param>
		public static IEnumerable<string> GetFileList(string folder)
		{
			// A folder's own files come first, then each subfolder depth-first; the method is an
			// iterator, so the directories are read only when enumeration starts.
			string[] arrDirs = Directory.GetDirectories(folder);
			string[] arrFiles = Directory.GetFiles(folder);
			foreach (string file in arrFiles) {
				yield return file;
			}

			foreach (string dir in arrDirs) {
				foreach (string file in GetFileList(dir)){
					yield return file;
				}
			}
		}

		/// <summary>
		/// Gets the list of files that need to copy from local to external
		/// </summary>
		/// <returns>The list of files.</returns>
		/// <param name="initFolder">streaming folder</param>
		/// <param name="targetFolder">persisted folder</param>
		public static List<string> GetFileListToCopy(string initFolder, string targetFolder) {
			string srcVerFile = Path.Combine(initFolder, "ver.txt");
			if (File.Exists(srcVerFile)) {
				string srcBranch;
				int srcVersion = ReadResVersion(srcVerFile, out srcBranch);
				string dstVerFile = Path.Combine(targetFolder, "ver.txt");
				if (File.Exists(dstVerFile)) {
					string dstBranch;
					int dstVersion = ReadResVersion(dstVerFile, out dstBranch);
					// Copying is skipped only when the branches match and the destination version
					// is at least the source's. Source 12 main with destination 12 main gives
					// null, while destination 11 main or 15 dev gives the full list. Lines without
					// a branch read as null and match each other.
					if (srcBranch == dstBranch && dstVersion >= srcVersion) {
						return null;
					}
				}

				// The list holds every file under the source folder, ver.txt included; the iPhone
				// loop skips it itself.
				return new List<string>(GetFileList(initFolder));
			} else {
				return null;
			}
		}

		/// <summary>
		/// Clears the external folders.
		/// </summary>
		/// <param name="initFolder">Init folder.</param>
		/// <param name="targetFolder">Target folder.</param>
		public static void ClearExternalFolders(string initFolder, string targetFolder)
		{
			if (!Directory.Exists(initFolder) || !Directory.Exists(targetFolder)) {
				return;
			}
			string[] arrDirs = Directory.GetDirectories(initFolder);
			string[] arrFiles = Directory.GetFiles(initFolder);

			// Only top-level entries are matched: each file or folder directly in the init folder
			// is deleted from the target, folders with all their content, so the copy that follows
			// finds no existing targets for File.Copy, which does not overwrite.
			foreach (string file in arrFiles) {
				string initFileName = file.Substring(initFolder.Length);
				if (File.Exists(targetFolder + '/' + initFileName)){
					File.Delete(targetFolder + '/' + initFileName);
				}
			}
			foreach (string dir in arrDirs) {
				string dirName = dir.Substring(initFolder.Length);
				if (Directory.Exists(targetFolder + '/' + dirName)){
					Directory.Delete(targetFolder + '/' + dirName, true);
				}
			}
		}

		/// <summary>
		/// Copies the file from initFolder to targetFolder
		/// </summary>
		/// <returns>The file.</returns>
		/// <param name="file">File.</param>
		/// <param name="initFolder">Init folder.</param>
		/// <param name="targetFolder">Target folder.</param>
		public static void CopyOrExtractFile(string file, string initFolder, string targetFolder)
		{
			string initFileName = file.Substring(initFolder.Length);
			// An empty remainder means the path is the init folder itself, which has nothing to
			// copy.
			if (string.IsNullOrEmpty(initFileName)) {
				return;
			}

			string targetFile = targetFolder + '/' + initFileName;
			// LZMA files are unpacked to their .unity3d path instead of being copied; both
			// branches clear the source's read-only flag first.
			if (IsLZMA(initFileName)) {
				targetFile = PathOfUnity3dFile(targetFile);
				FileUtils.CreateParentDirectoryIfNeed(targetFile);
				FileUtils.RemoveReadonlyAttribute(file);
				ExtractLZMAFile(file, targetFile);
			} else {
				FileUtils.CreateParentDirectoryIfNeed(targetFile);
				FileUtils.RemoveReadonlyAttribute(file);
				File.Copy(file, targetFile);
			}
		}

		public static string PathOfUnity3dFile(string lzmaFile) {
			// Maps data/lzmaprefab/ui/a.lzma to data/prefab/ui/a.unity3d; a path that does not
			// match is returned unchanged.
			return System.Text.RegularExpressions.Regex.Replace(lzmaFile, @"(.*)lzmaprefab/([\w/\-\.]+)\.lzma", "$1prefab/$2.unity3d");
		}

		public static bool IsLZMA(string file) {
			return file != null && file.ToLower().EndsWith(".lzma");
		}

		public static void ExtractLZMAFile(string file, string targetFile) {
			if (File.Exists(targetFile)) {
				File.Delete(targetFile);
			}
			Bean<SDKMan>.Instance.ExtractLZMAFile(file, targetFile);
		}

		public static void FinishExtractFile () {
			Bean<SDKMan>.Instance.FinishExtractFile();
		}

		/// <summary>
		/// Reads the res version.
		/// </summary>
		/// <returns>The res version.</returns>
		/// <param name="file">File.</param>
		static int ReadResVersion(string file, out string branch) {
			//是支持分支的
			branch = null;
			string resversion = string.Empty;
			StreamReader stream = new StreamReader(file);
			resversion = stream.ReadLine();
			stream.Close();
			// An empty file gives version 0 with a null branch.
			if (resversion == null) {
				return 0;
			}
			// Only the first line counts, split on spaces and tabs. 12 main gives version 12 and
			// branch main, while a non-numeric or empty first field gives 0.
			string[] items = resversion.Split(new char[] { ' ', '\t' });
			branch = items.Length >= 2 ? items[1] : null;
			string strVersion = items.Length >= 1 ? items[0] : "0";
			int version;
			if (!int.TryParse(strVersion, out version)) {
				return 0;
			}
			return version;
		}

		/// <summary>
		/// Copy resource files
		/// </summary>
		public static IEnumerator ExtractResourceFiles() {
			using (new OProfiler("copy files")) {
				// The Android and iPhone steps check the platform themselves, so on other
				// platforms both finish at once.
				yield return ExtractResourceInAndroid();

				yield return ExtractResourceInIPhone();

				CheckMissingFiles();

				if (PlatformInfo.Platform == Platform.Android || PlatformInfo.Platform == Platform.iPhone) {
					if(!PlatformInfo.IsEditor){
						string localResFile = AppConfig.path.ExternalRevisionFile;
						if (File.Exists(localResFile)) {
							try{
								// The revision file's full text becomes the resource version, and
								// then the scene entry is told to update it; a read failure only
								// logs a warning.
								Bean<ResourceMan>.Instance.resVersion = File.ReadAllText(localResFile);
								Bean<SceneEnter>.Instance.UpdateResVersion();
							}catch(Exception e){
								LogMan.Warning("Read version file error:" + e);
							}
						} else {
							LogMan.Log("Version file {0} not found, skip update res version", localResFile);
						}
					}
				}
			}
		}

		static IEnumerator ExtractResourceInAndroid () {
			if (PlatformInfo.Platform == Platform.Android && !PlatformInfo.IsEditor && AndroidCaller.IsImplemented) {
				// Permission check, Tag [FixAndroidPermission]
				if (!Bean<SDKMan>.Instance.CheckExternalStorage()) {
					yield return new WaitResult().Wait();
				}
				// The count sets the progress total; the start and finish analytics events are
				// sent only when it is positive.
				int count = AndroidCaller.Call<int>(SDKExternInterface.METHOD_GET_RESFILE_COUNT, AppConfig.path_context.external_folder);
				Bean<ResourceMan>.Instance.externalResSum = count;
				Bean<ResourceMan>.Instance.externalResCopied = 0;
				if (count > 0) {
					AnalyzeLogMan.SendLog(AnalyzeLogMan.START_EXTRACT);
				}
				DateTime busyBegin = DateTime.Now;
				string file;
				do {
					// Each native call returns one file name, and a null or OK result ends the
					// loop without counting as copied.
					file = AndroidCaller.Call<string>(SDKExternInterface.METHOD_UNZIP_RESFILE_ONEBYONE, AppConfig.path_context.external_folder);
					if (file != null && file != "OK") {
						Bean<ResourceMan>.Instance.externalResCopied++;
						LogMan.Log("Copy file:"+file);
					}
					// After more than 200 ms of work the loop yields one frame and restarts the
					// timer, so a long extraction does not hold up frames.
					if ((DateTime.Now - busyBegin).TotalMilliseconds > 200){
						busyBegin = DateTime.Now;
						yield return null;
					}
				} while (file != null && file != "OK");
				if (count > 0) {
					AnalyzeLogMan.SendLog(AnalyzeLogMan.FINISH_EXTRACT);
				}
				Bean<ResourceMan>.Instance.externalResSum = 0;
			}
		}

		static IEnumerator ExtractResourceInIPhone () {
			if (PlatformInfo.Platform == Platform.iPhone && !PlatformInfo.IsEditor && AppConfig.path_context.init_data_folder != null) {
				// A null or empty list, given when versions already match or the source has no
				// ver.txt, skips the whole copy.
				var files = GetFileListToCopy(AppConfig.path_context.init_data_folder, AppConfig.path_context.external_folder);
				if (files != null && files.Count > 0) {
					AnalyzeLogMan.SendLog(AnalyzeLogMan.START_EXTRACT);
					// Clearing also deletes the target's ver.txt, so if copying is cut short the
					// next launch finds no destination version and copies everything again; this
					// is why ver.txt is written after all other files.
					ClearExternalFolders(AppConfig.path_context.init_data_folder, AppConfig.path_context.external_folder);
					Bean<ResourceMan>.Instance.externalResSum = files.Count;
					Bean<ResourceMan>.Instance.externalResCopied = 0;
					DateTime busyBegin = DateTime.Now;
					foreach (string file in files) {
						if (file != null && file != Path.Combine(AppConfig.path_context.init_data_folder, "ver.txt")) {
							CopyOrExtractFile(file, AppConfig.path_context.init_data_folder, AppConfig.path_context.external_folder);
							Bean<ResourceMan>.Instance.externalResCopied++;
							LogMan.Log("Copy file:"+file);
						}
						if ((DateTime.Now - busyBegin).TotalMilliseconds > 200){
							busyBegin = DateTime.Now;
							yield return null;
						}
					}
					//ver.txt 必须最后解压
					CopyOrExtractFile(Path.Combine(AppConfig.path_context.init_data_folder, "ver.txt"), AppConfig.path_context.init_data_folder, AppConfig.path_context.external_folder);
					FinishExtractFile();
					AnalyzeLogMan.SendLog(AnalyzeLogMan.FINISH_EXTRACT);
				}
				Bean<ResourceMan>.Instance.externalResSum = 0;
			}
		}

		/// <summary>
		/// if relative file path in eternal folder
		/// </summary>
		static bool IsFileExist (string relativeFilePath) {
			string file = Path.Combine(AppConfig.path_context.external_folder, relativeFilePath);
			// The path is mapped as in extraction, so a table entry under lzmaprefab ending in
			// .lzma is checked as its extracted .unity3d file.
			string file0 = PathOfUnity3dFile(Path.GetFullPath(file));
			return File.Exists(file0);
		}

		static void CheckMissingFiles () {
			if (PlatformInfo.IsEditor || (PlatformInfo.Platform != Platform.iPhone && PlatformInfo.Platform != Platform.Android)) {
				return;
			}
			if (!File.Exists(AppConfig.path.ExternalRevisionFile)) {
				return;
			}
			VersionTable table = new VersionTable();
			string verfile0 = Path.GetFullPath(AppConfig.path.GetVersionFile(AppConfig.path_context.external_folder));
			// A missing or unreadable version table deletes the revision file and ends the app;
			// with the revision file gone, the next launch skips this check and the resource
			// version read.
			if (!File.Exists(verfile0) || !table.ReadTableFromFile(verfile0)) {
				File.Delete(AppConfig.path.ExternalRevisionFile);
				LogMan.Log("Quit for missing version file");
				Os.UserQuit();
				return;
			}
			foreach (string file in table.Files) {
				if (!IsFileExist(file)) {
					// Only missing files whose path contains boot force the app to end; other
					// missing files are ignored.
					if (IsBootFile(file)) {
						File.Delete(AppConfig.path.ExternalRevisionFile);
						LogMan.Log("Quit for missing file:" + file);
						Os.UserQuit();
						return;
					}
				}
			}
		}

		static bool IsBootFile (string file) {
			return file != null && file.Contains("boot");
		}
	}
}
