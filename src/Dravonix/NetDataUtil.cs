/*
 * Converts between the G-prefixed wire messages and the client's Data objects in both directions,
 * for cards, items, friends, teams and generated dungeons. Friend conversion reuses the card
 * converters and turns Unix seconds into local time and back. Only ToGCardId reads shared state:
 * the owned-card table in the GameData singleton.
 */
using System;
using System.Linq;
using LANRAREL.Common;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    /// <summary>
    /// Between the server's data (G*) and the client's (Data*). Times on the wire are seconds
    /// since 1970.
    /// </summary>
    public static class NetDataUtil
    {
        /// <summary>
        /// The wire id of a card the role owns, or null for an unknown serial.
        /// </summary>
        public static GCardID ToGCardId(long cardSerial)
        {
            // Returns null, not an id, when the serial is missing from the role's card table, so
            // callers must check before sending.
            return Bean<GameData>.Instance.net.card.cards.ContainsKey(cardSerial) ? new GCardID { serial = cardSerial } : null;
        }

        public static DataCard ToCard(GCard c)
        {
            // Arguments are positional in DataCard's constructor order, so swapping two equip
            // slots here would swap them silently.
            return new DataCard(c.serial, c.cardid, c.level, c.exp, c.skill_level, c.equip0, c.equip1, c.equip2, c.equip3);
        }

        private static GCard ToGCard(DataCard c)
        {
            if (c == null)
            {
                // A missing card becomes an empty GCard rather than null, so ToGRoleInfo always
                // fills main_card.
                return new GCard();
            }
            return new GCard { serial = c.serial, cardid = c.id, level = c.lv, exp = c.exp_in_current_lv, skill_level = c.card_evolve, equip0 = c.card_equipe_slot1, equip1 = c.card_equipe_slot2, equip2 = c.card_equipe_slot3, equip3 = c.card_equipe_slot4 };
        }

        public static DataItem ToItem(GItem i)
        {
            return new DataItem(i.itemid, i.count);
        }

        public static DataFriend ToFriend(GRoleInfo r)
        {
            return new DataFriend
            {
                id = r.roleid,
                rolename = r.rolename,
                level = r.level,
                main_card = r.main_card.cardid != 0 ? ToCard(r.main_card) : null,
                last_login_time = DateTimeOffset.FromUnixTimeSeconds(r.last_login_time).LocalDateTime,
                friendpoint = r.friendpoint,
            };
        }

        public static GRoleInfo ToGRoleInfo(DataFriend f)
        {
            return new GRoleInfo
            {
                roleid = f.id,
                rolename = f.rolename ?? string.Empty,
                level = f.level,
                main_card = ToGCard(f.main_card),
                last_login_time = new DateTimeOffset(f.last_login_time).ToUnixTimeSeconds(),
                friendpoint = f.friendpoint,
            };
        }

        public static GTeam ToGTeam(DataRoleTeam team)
        {
            var g = new GTeam { teamindex = team.teamindex };
            // Serials are wrapped in list order with no ownership check, unlike ToGCardId.
            g.cards.AddRange(team.cards.Select(s => new GCardID { serial = s }));
            return g;
        }

        public static DataRoleTeam ToTeamData(GTeam team)
        {
            var t = new DataRoleTeam { teamindex = team.teamindex };
            t.cards.AddRange(team.cards.Select(c => c.serial));
            return t;
        }

        public static DataDungeon ToGeneratedDungeon(GDungeon d, int fightid, DataCard partnerMainCard)
        {
            var dungeon = new DataDungeon
            {
                dungeonId = d.dungeonid,
                regionId = d.regionid,
                fightId = fightid,
                seed = d.seed,
                partner = partnerMainCard,
            };
            // Battles and their drops are copied in wire order, one BattleAndDrop per battle.
            foreach (GDungeonBattle b in d.battles)
            {
                var battle = new DataDungeon.BattleAndDrop { battleid = b.battleid };
                battle.drops.AddRange(b.drops.Select(i => new DataDungeon.Drop { itemid = i.itemid, count = i.count }));
                dungeon.battles.Add(battle);
            }
            return dungeon;
        }
    }
}
