/*
 * Tests loading the shipped configuration and locale data, a binary round trip of the config
 * tables, and save-file persistence. LoadShippedData follows the boot order. It sets up the app
 * config context, then reads the boot locale and the boot XML AppConfig, then the external locale
 * and the Config tables in the format AppConfig chose. The binary test writes each writable table
 * with the serializer it finds, reads the folder back through ReadStaticFields, and compares the
 * new objects with the XML-loaded ones using AssertSame's structural walk. The save test writes
 * role and fight data and reads it back, then cuts the file short to check that a broken save
 * fails to read and is replaced by a new one.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Dravonix;
using Dravonix.Generated;
using Xunit;

namespace Dravonix.Tests
{
    public class ConfigAndSaveTests
    {
        /// <summary>
        /// Loads the shipped data the way the boot does.
        /// </summary>
        internal static void LoadShippedData()
        {
            Bean<AppMan>.Instance.InitAppConfigContext();
            // Clear runs before any locale is added, so texts from an earlier load do not mix with
            // this one.
            LocaleReader.Clear();
            LocaleReader.AddLocaleFromFolder(AppConfig.path.BootLocaleFolder);
            // AppConfig is read first, from XML, because the next two steps take their folders and
            // the config format from it.
            ConfigSerializer.ReadStaticFields(typeof(AppConfig), new[] { AppConfig.path.BootConfigFolder }, DravonixDataFormat.DATA_FORMAT_XML, false);
            LocaleReader.AddLocaleFromFolder(AppConfig.path.ExternalLocaleFolder);
            ConfigSerializer.ReadStaticFields(typeof(Config), new[] { AppConfig.path.ExternalBinaryConfigFolder }, AppConfig.boot.configFormat, true);
        }

        /// <summary>
        /// Each call makes its own folder under the system temp path, named from a GUID in N form
        /// (32 hex digits, no dashes), so tests never share files; callers delete it when they are
        /// done.
        /// </summary>
        static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dravonix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ShippedDataFillsTablesKeysBaseMapsAndTexts()
        {
            LoadShippedData();
            Assert.Equal(DravonixDataFormat.DATA_FORMAT_XML, AppConfig.boot.configFormat);
            Assert.Equal("Local", AppConfig.server.GetSelectedServer().name);
            Assert.Equal(10, Config.cards.Count);
            // Get<ConfCard> must hand back the very row held in the cards table.
            Assert.Same(Config.cards[3], Config.Get<ConfCard>(3));
            // With false as the second argument, an unknown id gives null.
            Assert.Null(Config.Get<ConfCard>(999, false));
            Assert.Equal(2, Config.rolelevels[2].level);
            // Gift items share row objects with the items base map, and special items are reached
            // through Get<ConfItem>.
            Assert.Same(Config.giftitems[1001], Config.items[1001]);
            Assert.Same(Config.specialitems[2001], Config.Get<ConfItem>(2001));
            // The skill effect keys must be exactly 1 to 11, with no gap and nothing extra.
            Assert.Equal(Enumerable.Range(1, 11), Config.confSkillEffectMap.Keys.OrderBy(k => k));
            Assert.Equal("Lv.5", Locale.L("mainmenu.team.card.lv", 5));
            Assert.Equal("Choose a server", Locale.L("bootup.dialog.selectserver"));
            // An unknown key comes back as the key text itself.
            Assert.Equal("no.such.key", Locale.L("no.such.key"));
            Assert.True(GeneratorVersion.typeMd5.ContainsKey(typeof(ConfCard)));
        }

        [Fact]
        public void BinaryTablesReadBackEqualToTheXml()
        {
            LoadShippedData();
            string folder = TempFolder();
            // Only public static fields marked OData that have a Write serializer take part in the
            // round trip.
            var tables = typeof(Config).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.IsDefined(typeof(ODataAttribute)) && ConfigSerializer.FindSerializer(f.FieldType, "Write") != null).ToList();
            // Keeps the XML-loaded objects, because ReadStaticFields replaces the field values and
            // the comparison below needs the old ones.
            var xml = tables.ToDictionary(f => f.Name, f => f.GetValue(null));
            foreach (FieldInfo f in tables)
            {
                // Writes one file per table, named after the field plus .bytes.
                using (var w = new BinaryWriter(File.Create(Path.Combine(folder, f.Name + ".bytes"))))
                {
                    ConfigSerializer.FindSerializer(f.FieldType, "Write").Invoke(null, new[] { w, f.GetValue(null) });
                }
            }
            ConfigSerializer.ReadStaticFields(typeof(Config), new[] { folder, AppConfig.path.ExternalBinaryConfigFolder }, DravonixDataFormat.DATA_FORMAT_BINARY, true);
            // Without this check, a filter that matched nothing would let both loops pass without
            // testing anything.
            Assert.Contains(tables, f => f.Name == "cards");
            foreach (FieldInfo f in tables)
            {
                // NotSame proves each table really was reloaded; AssertSame then requires its
                // content to be equal.
                Assert.NotSame(xml[f.Name], f.GetValue(null));
                AssertSame(xml[f.Name], f.GetValue(null), f.Name);
            }
            // Get must resolve to rows of the reloaded table too.
            Assert.Same(Config.cards[1], Config.Get<ConfCard>(1));
            Assert.Equal("Local", Config.serverconst.server_list[0].name);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Equal tables: the same keys, and rows with the same public field values, lists and
        /// nested rows compared the same way.
        /// </summary>
        static void AssertSame(object a, object b, string where)
        {
            if (a is IDictionary da)
            {
                var db = (IDictionary)b;
                // Keys are sorted before they are compared, so differing hash order does not
                // matter; each value is then compared under its key.
                Assert.Equal(da.Keys.Cast<object>().OrderBy(k => k), db.Keys.Cast<object>().OrderBy(k => k));
                foreach (object key in da.Keys)
                {
                    AssertSame(da[key], db[key], where + "[" + key + "]");
                }
            }
            else if (a is IEnumerable ea && !(a is string))
            {
                // Any other non-string sequence must match in count and then element by element,
                // in order.
                var la = ea.Cast<object>().ToList();
                var lb = ((IEnumerable)b).Cast<object>().ToList();
                Assert.Equal(la.Count, lb.Count);
                for (int i = 0; i < la.Count; i++)
                {
                    AssertSame(la[i], lb[i], where + "[" + i + "]");
                }
            }
            else if (a != null && a.GetType().IsClass && !(a is string))
            {
                // Class rows are compared over their public instance fields; the path grows as in
                // cards[3].name, so a failure names the exact spot.
                foreach (FieldInfo f in a.GetType().GetFields())
                {
                    AssertSame(f.GetValue(a), f.GetValue(b), where + "." + f.Name);
                }
            }
            else
            {
                // Value types, strings and nulls end up here; a null a against a non-null b fails.
                Assert.True(Equals(a, b), where);
            }
        }

        [Fact]
        public void SaveKeepsRoleAndFightAndABrokenSaveIsReplaced()
        {
            // Points the external folder at a fresh temp folder, so the save file is written
            // there.
            AppConfig.path_context.external_folder = TempFolder();
            var user = Bean<UserMan>.Instance;
            var data = Bean<GameData>.Instance;
            user.SetAccontId("tester");
            user.BuildAndLoadNewSave();
            data.hasRole = true;
            data.net.role.id = 77;
            data.net.role.level = 12;
            data.localfight.dungeon = new DataDungeon { dungeonId = 3, fightId = 9 };
            // WriteData stores the role and dungeon values set above.
            user.WriteData();

            // Clears the state in memory, so the asserts below can pass only if ReadData restores
            // it from disk.
            data.hasRole = false;
            data.net.role.id = 0;
            user.ReadData();
            Assert.True(user.HasRole());
            Assert.Equal(77, data.net.role.id);
            Assert.Equal(12, data.net.role.level);
            Assert.Equal(9, user.ReadFightInfo().fightid);

            // There must be exactly one game_* file in the save folder.
            string save = Directory.GetFiles(Path.Combine(AppConfig.path_context.external_folder, "save"), "game_*").Single();
            // Keeping only the first 6 bytes breaks the save file.
            File.WriteAllBytes(save, File.ReadAllBytes(save).Take(6).ToArray());
            Assert.ThrowsAny<Exception>(() => user.ReadData());
            // Reading the broken save throws, but ReadFightInfo still returns dungeon 3.
            Assert.Equal(3, user.ReadFightInfo().dungeonid);
            // A new save replaces the broken one: it has no role and no fight, and reading it
            // gives role id 0.
            user.BuildAndLoadNewSave();
            Assert.False(user.HasRole());
            Assert.Null(user.ReadFightInfo());
            user.ReadData();
            Assert.Equal(0, data.net.role.id);
            Directory.Delete(AppConfig.path_context.external_folder, true);
        }
    }
}
