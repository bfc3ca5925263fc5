/*
 * Walks the config's dungeons, gift items, galleries and role-creation teams, and checks each row
 * id they name against the table it must be found in. Every missing id is logged and counted in
 * the faults field. Check adds to that count and ValidateConfigs resets it and returns it, so a
 * run must go through ValidateConfigs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// Checks that the loaded config's tables refer only to rows that exist.
    /// </summary>
    public class ResourceValidation
    {
        /// <summary>
        /// Shared between Check and ValidateConfigs; it holds a valid count only during and after
        /// one ValidateConfigs call.
        /// </summary>
        private int faults;

        private void Check<T>(Dictionary<int, T> table, IEnumerable<int> ids, string where)
        {
            // Id 0 is skipped as naming nothing, and each missing id is counted on its own. For
            // example, a dungeon whose battles are [3, 0, 99], with 99 missing, adds one fault.
            foreach (int id in ids.Where(i => i != 0 && !table.ContainsKey(i)))
            {
                LogMan.Error("Config: {0} names {1} {2}, which does not exist", where, typeof(T).Name, id);
                faults++;
            }
        }

        /// <summary>
        /// Logs each fault; the number of faults.
        /// </summary>
        public int ValidateConfigs()
        {
            // Without this reset, a second run would add its faults to the first run's count.
            faults = 0;
            foreach (ConfDungeon d in Config.dungeons.Values)
            {
                Check(Config.battles, d.battles, "dungeon " + d.id);
                Check(Config.items, new[] { d.drop_item }, "dungeon " + d.id);
            }
            foreach (ConfGiftItem g in Config.giftitems.Values)
            {
                // A gift's bonuses are split by bonus type: card bonuses are looked up in the card
                // table and item bonuses in the item table. Bonuses of any other type are not
                // checked.
                Check(Config.cards, g.gift_item_bonuses.Where(b => b.gift_item_bonus_type == BonusType.GIFT_ITEM_BONUS_CARD).Select(b => b.bonusid), "gift " + g.itemid);
                Check(Config.items, g.gift_item_bonuses.Where(b => b.gift_item_bonus_type == BonusType.GIFT_ITEM_BONUS_ITEM).Select(b => b.bonusid), "gift " + g.itemid);
            }
            foreach (ConfGallery g in Config.gallerys.Values)
            {
                Check(Config.cards, g.members.Concat(new[] { g.card_id }), "gallery " + g.id);
                Check(Config.items, new[] { g.item_id }, "gallery " + g.id);
            }
            // When rolecreate is null, no team cards are checked and the run still returns.
            if (Config.rolecreate != null)
            {
                Check(Config.cards, Config.rolecreate.teams.SelectMany(t => t.cards).Select(c => c.id), "rolecreate");
            }
            return faults;
        }
    }
}
