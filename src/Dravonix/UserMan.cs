using System.Collections.Generic;
using System.IO;
using Dravonix.Generated;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// The player's account and save: the save file of the account under the external folder, and
    /// beside it a copy of which fight was going on.
    /// </summary>
    public class UserMan : Bean<UserMan>
    {
        private string accountId = "";
        private int zoneId;

        private string SaveFile(string kind)
        {
            return Path.Combine(AppConfig.path_context.external_folder, "save", kind + "_" + accountId + ".dat");
        }

        public void SetAccontId(string uid)
        {
            accountId = uid ?? "";
        }

        /// <summary>
        /// The server zone of this session.
        /// </summary>
        public int GetServerZone()
        {
            return zoneId;
        }

        public void OnConnectServer(OnlineAnnounce announce)
        {
            zoneId = announce.zoneid;
        }

        public WaitResult<CommitResult> CommitLoginAndSyncRole(int dungeonid, int fightid)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<Login_Re>(new TaskLogin(false, dungeonid, fightid), SyncRole, null);
        }

        public WaitResult<CommitResult> CommitForceLoginAndSyncRole()
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<Login_Re>(new TaskLogin(true, 0, 0), SyncRole, null);
        }

        public WaitResult<CommitResult> CommitCreateRole(string name, int teamindex, string inviteCode)
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<long>(new TaskCreateRole(name, teamindex, inviteCode), roleid =>
            {
                GameData data = Bean<GameData>.Instance;
                data.hasRole = true;
                data.net.role.id = roleid;
                data.net.role.rolename = name;
            }, null);
        }

        /// <summary>
        /// The server's data replaces the client's copy, the role's dungeons and their stars
        /// too; a login without a role leaves none.
        /// </summary>
        private static void SyncRole(Login_Re re)
        {
            if (re == null)
            {
                return;
            }
            GameData data = Bean<GameData>.Instance;
            GRoleData r = re.roledata;
            data.hasRole = re.roleid != 0;
            data.net.role = new DataRoleSystem
            {
                id = re.roleid,
                rolename = r.rolename,
                level = r.level,
                exp = r.exp,
                cash = r.cash,
                money = r.money,
                friendpoint = r.friendpoint,
                sp = r.sp,
                last_sp_update = r.last_sp_update,
                friend_max_by_cash = r.friend_max_by_cash,
            };
            data.net.server_in_fight_dungeon_id = r.server_in_fight_dungeon_id;
            data.net.vip.RefreshVipExp(r.vip_exp);
            data.net.cardgallery.awards.Clear();
            foreach (int group in r.gallery_awards)
            {
                data.net.cardgallery.SetAwardGot(group);
            }
            data.net.tutorials = new DataTutorialHistory { ids = new List<int>(r.tutorials) };
            data.net.card.nextserial = r.nextserial;
            data.net.card.cards.Clear();
            foreach (GCard c in r.cards)
            {
                data.net.card.cards[c.serial] = NetDataUtil.ToCard(c);
            }
            data.net.items.items.Clear();
            foreach (GItem i in r.items)
            {
                data.net.items.items[i.itemid] = NetDataUtil.ToItem(i);
            }
            // A team changed here stays until the server learns it, before the next task.
            data.net.team = data.localchange.team ?? NetDataUtil.ToTeamData(r.team);
            data.net.dungeon = new DataDungeonHistory();
            foreach (GDungeonStatus d in r.dungeons)
            {
                data.net.dungeon.SetCleared(d.dungeonid, (DungeonStatus)d.status);
            }
        }

        public bool HasRole()
        {
            return Bean<GameData>.Instance.HasRole;
        }

        // Until the role exists, what belongs to a role (its tutorials) waits.
        public bool IsInBlockMode
        {
            get { return !HasRole(); }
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
