using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// The client's copy of the server's data about the role.
    /// </summary>
    public class DataNet
    {
        public DataRoleSystem role = new DataRoleSystem();
        public DataCardSystem card = new DataCardSystem();
        public DataItemSystem items = new DataItemSystem();
        public DataFriendList friend = new DataFriendList();
        /// <summary>
        /// Which cards the role has and has had, and the gallery awards it claimed.
        /// </summary>
        public DataCardGallery cardgallery = new DataCardGallery();
        /// <summary>
        /// The role's battle team.
        /// </summary>
        public DataRoleTeam team = new DataRoleTeam();
        /// <summary>
        /// The dungeons the role has cleared and their stars.
        /// </summary>
        public DataDungeonHistory dungeon = new DataDungeonHistory();
        public DataVip vip = new DataVip();
        /// <summary>
        /// The tutorials played; the server's protocol carries none, so a new role has none.
        /// </summary>
        public DataTutorialHistory tutorials = new DataTutorialHistory();
        /// <summary>
        /// The dungeon the server holds the role in since login, or 0.
        /// </summary>
        public int server_in_fight_dungeon_id;

        public bool IsServerInFight
        {
            get { return server_in_fight_dungeon_id != 0; }
        }
    }

    public class DataRoleSystem
    {
        public long id;
        public string rolename;
        public int level;
        public int exp;
        public int cash;
        public int money;
        public int friendpoint;
        public int sp;
        /// <summary>
        /// Server time in seconds when sp last grew.
        /// </summary>
        public long last_sp_update;
        /// <summary>
        /// Friend slots bought with cash.
        /// </summary>
        public int friend_max_by_cash;

        public int SpMax
        {
            get
            {
                ConfRoleLevel conf = Config.Get<ConfRoleLevel>(level, false);
                return conf != null ? conf.sp_max : 0;
            }
        }

        public bool IsSpFull
        {
            get { return sp >= SpMax; }
        }

        /// <summary>
        /// The highest level the role's cards reach at the role's level.
        /// </summary>
        public int LevelMax
        {
            get
            {
                ConfRoleLevel conf = Config.Get<ConfRoleLevel>(level, false);
                return conf != null ? conf.card_level_max : 0;
            }
        }
    }

    public class DataVip
    {
        public int exp;
        public int level;

        /// <summary>
        /// Takes the server's VIP exp; the level is the highest whose exp it reaches.
        /// </summary>
        public void RefreshVipExp(int vipExp)
        {
            exp = vipExp;
            level = Config.vips.Values.Where(v => v.exp <= exp).Select(v => v.level).DefaultIfEmpty(0).Max();
        }
    }

    public class DataCardSystem
    {
        /// <summary>
        /// The serial the next new card gets.
        /// </summary>
        public long nextserial = 1;
        public SerializableDictionary<long, DataCard> cards = new SerializableDictionary<long, DataCard>();

        public IEnumerable<DataCard> Cards
        {
            get { return cards.Values; }
        }

        public bool HasCard(long serial)
        {
            return cards.ContainsKey(serial);
        }

        public DataCard FindTutorialUpgradeCard(int cardId)
        {
            return Cards.Where(c => c.id == cardId).OrderBy(c => c.serial).FirstOrDefault();
        }

        /// <summary>
        /// The money that takes the role's card one level up: the exp of its level less the exp it
        /// has; 0 at its highest level or for no such card.
        /// </summary>
        public int GetUpgradeCost(long serial)
        {
            DataCard card;
            if (!cards.TryGetValue(serial, out card) || card.IsMaxLevel)
            {
                return 0;
            }
            return Math.Max(0, Config.Get<ConfExpType>(card.Conf.exp_type_id).level_exp_values[card.lv] - card.exp_in_current_lv);
        }
    }

    /// <summary>
    /// A card the role owns, by its serial; id is its config id.
    /// </summary>
    public class DataCard
    {
        public long serial;
        public int id;
        public int lv;
        public int exp_in_current_lv;
        public int card_evolve;
        /// <summary>
        /// The item ids in the four equipment slots, 0 for none.
        /// </summary>
        public int card_equipe_slot1;
        public int card_equipe_slot2;
        public int card_equipe_slot3;
        public int card_equipe_slot4;

        public DataCard()
        {
        }

        public DataCard(long serial, int id, int lv, int exp_in_current_lv, int card_evolve, int card_equipe_slot1, int card_equipe_slot2, int card_equipe_slot3, int card_equipe_slot4)
        {
            this.serial = serial;
            this.id = id;
            this.lv = lv;
            this.exp_in_current_lv = exp_in_current_lv;
            this.card_evolve = card_evolve;
            this.card_equipe_slot1 = card_equipe_slot1;
            this.card_equipe_slot2 = card_equipe_slot2;
            this.card_equipe_slot3 = card_equipe_slot3;
            this.card_equipe_slot4 = card_equipe_slot4;
        }

        public ConfCard Conf
        {
            get { return Config.Get<ConfCard>(id); }
        }

        /// <summary>
        /// The config's value at level 1, grown by a tenth a level past the first.
        /// </summary>
        private long Grown(long baseValue)
        {
            return baseValue * (9 + Math.Max(lv, 1)) / 10;
        }

        public long Atk
        {
            get { return Grown(Conf.atk); }
        }

        public long Hp
        {
            get { return Grown(Conf.hp); }
        }

        public long Heal
        {
            get { return Grown(Conf.heal); }
        }

        /// <summary>
        /// One number for how strong the card is.
        /// </summary>
        public long FightPower
        {
            get { return Atk + Hp + Heal; }
        }

        /// <summary>
        /// At the highest level: the cap of the role's cards, or the last level of its exp type.
        /// </summary>
        public bool IsMaxLevel
        {
            get
            {
                ConfExpType exp = Config.Get<ConfExpType>(Conf.exp_type_id, false);
                return exp == null || lv >= exp.level_exp_values.Length || lv >= Bean<GameData>.Instance.net.role.LevelMax;
            }
        }

        public ConfCardSuite ConfSuite
        {
            get { return Config.Get<ConfCardSuite>(Conf.suite); }
        }

        /// <summary>
        /// How a drawn card came to the role; only the lottery's cards have it, and it is not saved.
        /// </summary>
        public CardAddResult CardAddResult { get; set; }
    }

    public class DataItemSystem
    {
        public SerializableDictionary<int, DataItem> items = new SerializableDictionary<int, DataItem>();

        public int Count(int itemId)
        {
            DataItem item;
            return items.TryGetValue(itemId, out item) ? item.count : 0;
        }
    }

    /// <summary>
    /// A stack of one item.
    /// </summary>
    public class DataItem
    {
        public int id;
        public int count;

        public DataItem()
        {
        }

        public DataItem(int id, int count)
        {
            this.id = id;
            this.count = count;
        }

        public ConfItem Conf
        {
            get { return Config.Get<ConfItem>(id); }
        }
    }

    public class DataFriendList
    {
        public SerializableDictionary<long, DataFriend> friends = new SerializableDictionary<long, DataFriend>();
        /// <summary>
        /// Roles that asked to be friends.
        /// </summary>
        public SerializableDictionary<long, DataFriend> requests = new SerializableDictionary<long, DataFriend>();

        public IEnumerable<DataFriend> Friends
        {
            get { return friends.Values; }
        }

        public IEnumerable<DataFriend> Requests
        {
            get { return requests.Values; }
        }

        /// <summary>
        /// The friend with that role id, or null.
        /// </summary>
        public DataFriend this[long roleid]
        {
            get
            {
                DataFriend f;
                return friends.TryGetValue(roleid, out f) ? f : null;
            }
        }
    }

    /// <summary>
    /// Another role, as a friend, a request or a recommendation.
    /// </summary>
    public class DataFriend
    {
        public enum Type
        {
            Player,
            Bot,
        }

        public long id;
        public string rolename;
        public int level;
        public DataCard main_card;
        public DateTime last_login_time;
        public int friendpoint;
        public Type type;
        /// <summary>
        /// Not yet seen in the friend list since it became a friend.
        /// </summary>
        public bool isnew;

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public string Rolename
        {
            get { return rolename; }
        }
    }

    /// <summary>
    /// A team: the serials of its cards by slot, 0 for an empty slot.
    /// </summary>
    public class DataRoleTeam
    {
        public int teamindex;
        public List<long> cards = new List<long>();

        /// <summary>
        /// The role's card in the slot; null if the slot is empty or the role has no such card.
        /// </summary>
        public DataCard Member(int slot)
        {
            DataCard card;
            return slot < cards.Count && Bean<GameData>.Instance.net.card.cards.TryGetValue(cards[slot], out card) ? card : null;
        }

        public DataCard Leader
        {
            get { return Member(0); }
        }

        public bool Contains(DataCard card)
        {
            return card != null && Contains(card.serial);
        }

        public bool Contains(long serial)
        {
            return serial != 0 && cards.Contains(serial);
        }

        /// <summary>
        /// Puts the card with the serial in the slot; 0 empties the slot.
        /// </summary>
        public void SetMember(int slot, long serial)
        {
            while (cards.Count <= slot)
            {
                cards.Add(0);
            }
            cards[slot] = serial;
        }
    }

    /// <summary>
    /// A dungeon as the server made it for one fight: its battles and what each drops.
    /// </summary>
    public class DataDungeon
    {
        public int dungeonId;
        public int regionId;
        public int fightId;
        public int seed;
        public List<BattleAndDrop> battles = new List<BattleAndDrop>();
        /// <summary>
        /// The helper friend's card that fights along, or null.
        /// </summary>
        public DataCard partner;

        public class Award
        {
        }

        public class BattleAndDrop
        {
            public int battleid;
            public List<Drop> drops = new List<Drop>();
        }

        public class Drop
        {
            public int itemid;
            public int count;
        }

        public ConfDungeon ConfDungeon
        {
            get { return Config.Get<ConfDungeon>(dungeonId); }
        }
    }
}
