using System.IO;
using Dravonix.Generated;

namespace Dravonix
{
    /// <summary>
    /// The player's account and save: the save file of the account under the external folder, and
    /// beside it a copy of which fight was going on.
    /// </summary>
    public class UserMan : Bean<UserMan>
    {
        private string accountId = "";

        private string SaveFile(string kind)
        {
            return Path.Combine(AppConfig.path_context.external_folder, "save", kind + "_" + accountId + ".dat");
        }

        public void SetAccontId(string uid)
        {
            accountId = uid ?? "";
        }

        public bool HasRole()
        {
            return Bean<GameData>.Instance.HasRole;
        }

        /// <summary>
        /// Loads the save into the game's data; throws if it is missing or broken.
        /// </summary>
        public void ReadData()
        {
            GameData read;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(SaveFile("game"))))
            {
                read = GameDataSerializer.Read(reader);
                if (read == null || reader.BaseStream.Position != reader.BaseStream.Length)
                {
                    throw new InvalidDataException("Broken save " + SaveFile("game"));
                }
            }
            Load(read);
        }

        /// <summary>
        /// Writes the save through a new file, so a failed write leaves the old save whole.
        /// </summary>
        public void WriteData()
        {
            GameData data = Bean<GameData>.Instance;
            string file = SaveFile("game");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (BinaryWriter writer = new BinaryWriter(File.Create(file + ".new")))
            {
                GameDataSerializer.Write(writer, data);
            }
            File.Move(file + ".new", file, true);

            DataDungeon fight = data.localfight.dungeon;
            if (fight == null)
            {
                File.Delete(SaveFile("fight"));
                return;
            }
            using (BinaryWriter writer = new BinaryWriter(File.Create(SaveFile("fight"))))
            {
                writer.Write(fight.dungeonId);
                writer.Write(fight.fightId);
            }
        }

        /// <summary>
        /// The fight that was going on when the save was last written, or null.
        /// </summary>
        public DataLocalFightInfo ReadFightInfo()
        {
            if (!File.Exists(SaveFile("fight")))
            {
                return null;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(SaveFile("fight"))))
            {
                return new DataLocalFightInfo { dungeonid = reader.ReadInt32(), fightid = reader.ReadInt32() };
            }
        }

        public void BuildAndLoadNewSave()
        {
            Load(new GameData());
            WriteData();
        }

        /// <summary>
        /// The game's data object stays the same one, so whoever holds it sees the loaded save.
        /// </summary>
        private static void Load(GameData read)
        {
            GameData data = Bean<GameData>.Instance;
            data.hasRole = read.hasRole;
            data.local = read.local ?? new DataLocal();
            data.localchange = read.localchange ?? new DataLocalChange();
            data.localfight = read.localfight ?? new DataLocalFight();
            data.net = read.net ?? new DataNet();
            data.settings = read.settings ?? new DataSettings();
        }
    }
}
