/*
 * Checks the resource-copy helpers against throwaway folders of text files. The version file
 * ver.txt in the source and target decides whether GetFileListToCopy returns anything.
 * ClearExternalFolders then empties the target, and CopyOrExtractFile writes each listed file into
 * it.
 */
using System;
using System.IO;
using System.Linq;
using Dravonix.Unity;
using Xunit;

namespace Dravonix.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// Each argument is "relative path=content" and is split at the first '=' only, so
        /// "locale/t.txt=k=v" writes "k=v" to locale/t.txt. Every call makes a new folder under the
        /// temp path, named with a Guid, and nothing deletes it.
        /// </summary>
        static string Folder(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "dravonix-res-" + Guid.NewGuid().ToString("N"));
            foreach (string f in files)
            {
                string[] kv = f.Split('=', 2);
                // File.WriteAllText does not create missing folders, so the file's folder is made
                // first.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, kv[0])));
                File.WriteAllText(Path.Combine(folder, kv[0]), kv[1]);
            }
            return folder;
        }

        [Fact]
        public void NewerOrOtherBranchResourcesAreCopiedAndOldCopiesCleared()
        {
            string init = Folder("ver.txt=5 main", "config/a.xml=<a/>", "locale/t.txt=k=v");
            Assert.Null(ResourceUtils.GetFileListToCopy(init, Folder("ver.txt=5 main")));
            // A source without ver.txt and an empty target also give null.
            Assert.Null(ResourceUtils.GetFileListToCopy(Folder("config/a.xml=x"), Folder()));
            // The target's version is higher but its branch differs, and all three source files
            // are still listed.
            Assert.Equal(3, ResourceUtils.GetFileListToCopy(init, Folder("ver.txt=6 beta")).Count);

            // The target has an older version on the same branch. gone.xml sits in a folder that
            // the source also has, while save/ exists only in the target, and only gone.xml is
            // expected to be removed.
            string target = Folder("ver.txt=4 main", "config/a.xml=old", "config/gone.xml=old", "save/game.dat=keep");
            var files = ResourceUtils.GetFileListToCopy(init, target);
            Assert.Contains(Path.Combine(init, "config/a.xml"), files);
            ResourceUtils.ClearExternalFolders(init, target);
            Assert.False(File.Exists(Path.Combine(target, "config/gone.xml")));
            Assert.True(File.Exists(Path.Combine(target, "save/game.dat")));
            foreach (string file in files.Where(f => !f.EndsWith("ver.txt")))
            {
                ResourceUtils.CopyOrExtractFile(file, init, target);
            }
            Assert.Equal("<a/>", File.ReadAllText(Path.Combine(target, "config/a.xml")));
            Assert.Equal("k=v", File.ReadAllText(Path.Combine(target, "locale/t.txt")));
            Assert.Equal("/d/prefab/ui/main.unity3d", ResourceUtils.PathOfUnity3dFile("/d/lzmaprefab/ui/main.lzma"));
        }
    }
}
