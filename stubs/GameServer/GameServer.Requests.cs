// The stand-in for the game's server (not the real server): its state and the answer to each request.
using System;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

public partial class GameServer
{
    // Values that the config does not hold.
    private const long FirstRoleId = 10001;
    private const int InviteFriendPoint = 10;
    private const int EquipSlots = 4;
    private const int FindLimit = 20;
    private const int RecommendLimit = 10;
    private const int TopListSize = 20;
    // BuySomeValue keys and the MuchAward category that the client sends.
    private const int BuyFriendSlots = 1;
    private const int BuySp = 2;
    private const int BuyMoney = 4;
    private const int AwardGallery = 3;
    // DungeonFinish's validation flags, and the stars a finish can claim.
    private const int StarsOnLoss = 1;
    private const int DebugFinish = 2;
    private const int RoundsOverMoves = 4;
    private const int FirstStar = 1;
    private const int AllStars = 7;

    private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    private readonly Dictionary<long, Role> roles = new Dictionary<long, Role>();
    private readonly Random random = new Random();
    // Each dungeon's ranking: every role's best win, fewest rounds first, the earlier first among
    // equals.
    private readonly Dictionary<int, List<RankRecord>> dungeonRanks = new Dictionary<int, List<RankRecord>>();
    private long nextRoleId = FirstRoleId;
    private int lastFightId;
    private int lastMailId;

    private Role RoleOf(Account account)
    {
        Role role;
        return account != null && roles.TryGetValue(account.roleId, out role) ? role : null;
    }

    private Protocol OnLogin(Connection connection, Login request, List<Connection> takenOver)
    {
        Role role = RoleOf(connection.Account);
        foreach (Connection other in connections)
        {
            if (other == connection || !other.LoggedIn || other.Account != connection.Account)
            {
                continue;
            }
            if (request.force == 0)
            {
                bool inDungeon = role != null && role.dungeonId != 0;
                return Notify(request, inDungeon ? LoggedInElsewhereInDungeon : LoggedInElsewhere, inDungeon ? "logged in elsewhere, in a dungeon" : "logged in elsewhere");
            }
            other.LoggedIn = false;
            takenOver.Add(other);
        }
        connection.LoggedIn = true;
        Login_Re re = new Login_Re { userid = connection.Account.userId };
        if (role != null)
        {
            // The role stays in its dungeon whether or not the client names that fight; the client
            // leaves it with DungeonLeave.
            role.lastLoginTime = Now();
            re.roleid = role.id;
            re.roledata = RoleData(role);
            re.friend_timestamp = role.friendTimestamp;
        }
        return re;
    }

    private Protocol OnCreateRole(Connection connection, CreateRole request)
    {
        CreateRole_Re re = new CreateRole_Re();
        string name = request.rolename ?? string.Empty;
        ConfRoleCreate conf = Config.rolecreate;
        if (name.Trim().Length == 0)
        {
            re.retcode = EmptyName;
        }
        else if (roles.Values.Any(r => r.name == name))
        {
            re.retcode = NameTaken;
        }
        else if (RoleOf(connection.Account) != null)
        {
            re.retcode = HasRole;
        }
        else if (request.teamindex < 0 || request.teamindex >= conf.teams.Length)
        {
            re.retcode = BadTeam;
        }
        if (re.retcode != Ok)
        {
            return re;
        }

        Role role = new Role { id = nextRoleId++, name = name, level = 1, cash = conf.cash, money = conf.money, lastSpUpdate = Now() };
        role.sp = SpMax(role);
        GTeam team = new GTeam { teamindex = 0 };
        foreach (ConfNewRoleTeam.Card card in conf.teams[request.teamindex].cards)
        {
            GCard c = NewCard(role, card.id, card.level);
            team.cards.Add(new GCardID { serial = c.serial });
        }
        role.teams.Add(team);
        foreach (ConfRoleCreate.Item item in conf.items)
        {
            AddItem(role, item.itemid, item.count);
        }
        long inviter;
        Role invitedBy;
        if (long.TryParse(request.invite_code, out inviter) && roles.TryGetValue(inviter, out invitedBy))
        {
            invitedBy.friendpoint += InviteFriendPoint;
        }
        roles.Add(role.id, role);
        connection.Account.roleId = role.id;
        re.roleid = role.id;
        return re;
    }

    private Protocol OnBuySomeValue(Role role, BuySomeValue request)
    {
        BuySomeValue_Re re = new BuySomeValue_Re { key = request.key };
        ConfShopConst shop = Config.shopconst;
        int cost;
        if (request.key == BuyFriendSlots)
        {
            int[] costs = shop.extend_friend_slot_size_cost;
            int step = shop.extend_friend_slot_size_number;
            if (step <= 0 || costs.Length == 0)
            {
                re.retcode = NotAllowed;
                return re;
            }
            if (role.friendMaxByCash + step > shop.extend_friend_slot_max_size)
            {
                re.retcode = LimitReached;
                return re;
            }
            cost = costs[Math.Min(role.friendMaxByCash / step, costs.Length - 1)];
        }
        else if (request.key == BuySp)
        {
            cost = shop.buy_sp_cost;
        }
        else if (request.key == BuyMoney)
        {
            cost = shop.buy_money_cost;
        }
        else
        {
            re.retcode = NotAllowed;
            return re;
        }
        if (role.cash < cost)
        {
            re.retcode = CannotPay;
            return re;
        }

        role.cash -= cost;
        re.cash = cost;
        if (request.key == BuyFriendSlots)
        {
            role.friendMaxByCash += shop.extend_friend_slot_size_number;
            re.value = role.friendMaxByCash;
        }
        else if (request.key == BuySp)
        {
            role.sp = SpMax(role);
            role.lastSpUpdate = Now();
            re.value = role.sp;
        }
        else
        {
            // Money is answered with the balances after the purchase.
            role.money += shop.buy_money_value;
            re.value = role.money;
            re.cash = role.cash;
        }
        return re;
    }

    private Protocol OnDungeonEnter(Role role, DungeonEnter request)
    {
        DungeonEnter_Re re = new DungeonEnter_Re();
        ConfDungeon conf = Config.Get<ConfDungeon>(request.dungeonid, false);
        re.retcode = conf == null ? NotFound : role.dungeonId != 0 ? NotAllowed : role.sp < conf.sp_cost ? NoStamina : Ok;
        if (re.retcode == Ok && request.team.cards.Any(c => c.serial != 0 && FindCard(role, c.serial) == null))
        {
            re.retcode = NotFound;
        }
        if (re.retcode != Ok)
        {
            return re;
        }
        // The team the role enters with is its team from now on.
        role.teams.Clear();
        role.teams.Add((GTeam)request.team.Clone());
        SpendSp(role, conf.sp_cost);
        role.dungeonId = conf.id;
        role.fightId = ++lastFightId;
        re.dungeon = NewDungeon(conf, request.regionid);
        re.fightid = role.fightId;
        re.team = request.team;
        re.spirit = role.sp;
        re.last_update_spirit_time = role.lastSpUpdate;
        return re;
    }

    // What the client changed on its own: the tutorials it has played, and the team it chose if
    // that holds only the role's own cards.
    private Protocol OnLocalChange(Role role, LocalChange request)
    {
        role.tutorials.Clear();
        role.tutorials.AddRange(request.tutorials);
        if (request.team.cards.Any(c => c.serial != 0) && request.team.cards.All(c => c.serial == 0 || FindCard(role, c.serial) != null))
        {
            role.teams.Clear();
            role.teams.Add((GTeam)request.team.Clone());
        }
        return new LocalChange_Re();
    }

    private Protocol OnDungeonLeave(Role role, DungeonLeave request)
    {
        DungeonLeave_Re re = new DungeonLeave_Re { dungeonid = request.dungeonid };
        if (role.dungeonId == 0 || role.dungeonId != request.dungeonid)
        {
            re.retcode = NotFound;
            return re;
        }
        role.dungeonId = 0;
        role.fightId = 0;
        return re;
    }

    private Protocol OnDungeonWipe(Role role, DungeonWipe request)
    {
        DungeonWipe_Re re = new DungeonWipe_Re();
        ConfDungeon conf = Config.Get<ConfDungeon>(request.dungeonid, false);
        if (conf == null)
        {
            re.retcode = NotFound;
        }
        else if (!role.clearedDungeons.Contains(conf.id) || role.dungeonId != 0)
        {
            re.retcode = NotAllowed;
        }
        else if (role.sp < conf.sp_cost)
        {
            re.retcode = NoStamina;
        }
        if (re.retcode != Ok)
        {
            return re;
        }
        SpendSp(role, conf.sp_cost);
        re.dungeon = NewDungeon(conf, request.regionid);
        foreach (GDungeonBattle battle in re.dungeon.battles)
        {
            foreach (GItem drop in battle.drops)
            {
                AddItem(role, drop.itemid, drop.count);
            }
        }
        re.spirit = role.sp;
        re.last_update_spirit_time = role.lastSpUpdate;
        return re;
    }

    private Protocol OnDungeonResurge(Role role)
    {
        DungeonResurge_Re re = new DungeonResurge_Re();
        ConfFightConst fight = Config.fightconst;
        int itemCost = fight.revive_alternative_item_cost_count;
        if (role.dungeonId == 0)
        {
            re.retcode = NotAllowed;
        }
        else if (fight.revive_alternative_item_id != 0 && itemCost > 0 && CountItem(role, fight.revive_alternative_item_id) >= itemCost)
        {
            TakeItem(role, fight.revive_alternative_item_id, itemCost);
            re.cost_type = 0;
            re.cost_value = itemCost;
            re.cost_item_id = fight.revive_alternative_item_id;
        }
        else if (role.cash >= Config.shopconst.revive_cost)
        {
            role.cash -= Config.shopconst.revive_cost;
            re.cost_type = 1;
            re.cost_value = Config.shopconst.revive_cost;
        }
        else
        {
            re.retcode = CannotPay;
        }
        return re;
    }

    // Takes the role out of its dungeon. A win clears the dungeon, records its stars (at least the
    // first) and the role's place in the ranking, and brings each battle's drop, the dungeon's
    // award money and the money of the gold cells that the fight removed. What looks wrong with
    // the fight is answered in the validation fields and does not stop the finish.
    private Protocol OnDungeonFinish(Role role, DungeonFinish request)
    {
        DungeonFinish_Re re = new DungeonFinish_Re { dungeonid = request.dungeonid };
        ConfDungeon conf = Config.Get<ConfDungeon>(request.dungeonid, false);
        if (conf == null || role.dungeonId != request.dungeonid || role.fightId != request.fightid)
        {
            re.retcode = NotFound;
            return re;
        }
        role.dungeonId = 0;
        role.fightId = 0;
        List<string> faults = new List<string>();
        if (request.win == 0 && request.status != 0)
        {
            re.validation_flags |= StarsOnLoss;
            faults.Add("stars claimed for a loss");
        }
        if (request.isdebug != 0)
        {
            re.validation_flags |= DebugFinish;
            faults.Add("a result forced by the debug panel");
        }
        if (request.rounds > request.movecount)
        {
            re.validation_flags |= RoundsOverMoves;
            faults.Add(request.rounds + " rounds in " + request.movecount + " moves");
        }
        re.validation_success = re.validation_flags == 0 ? 1 : 0;
        re.validation_message = string.Join("; ", faults);
        int stars;
        role.dungeonStars.TryGetValue(conf.id, out stars);
        if (request.win != 0)
        {
            role.clearedDungeons.Add(conf.id);
            stars |= (request.status & AllStars) | FirstStar;
            role.dungeonStars[conf.id] = stars;
            foreach (int battleid in conf.battles)
            {
                if (conf.drop_item != 0 && conf.drop_count > 0)
                {
                    AddItem(role, conf.drop_item, conf.drop_count);
                    AddTo(re.items, conf.drop_item, conf.drop_count);
                }
            }
            re.extra_money = conf.award_money + request.money;
            role.money += re.extra_money;
            Rank(conf.id, role, request.rounds);
        }
        re.status = stars;
        re.money = role.money;
        List<RankRecord> ranks;
        int index = dungeonRanks.TryGetValue(conf.id, out ranks) ? ranks.FindIndex(r => r.roleId == role.id) : -1;
        if (index >= 0)
        {
            re.rank = RankItem(ranks, index);
            if (index > 0)
            {
                re.next_rank = RankItem(ranks, index - 1);
            }
        }
        return re;
    }

    // Keeps the role's best win in the dungeon's ranking.
    private void Rank(int dungeonId, Role role, int rounds)
    {
        List<RankRecord> ranks;
        if (!dungeonRanks.TryGetValue(dungeonId, out ranks))
        {
            ranks = new List<RankRecord>();
            dungeonRanks.Add(dungeonId, ranks);
        }
        RankRecord old = ranks.Find(r => r.roleId == role.id);
        if (old != null)
        {
            if (old.rounds <= rounds)
            {
                return;
            }
            ranks.Remove(old);
        }
        int at = ranks.FindIndex(r => r.rounds > rounds);
        ranks.Insert(at < 0 ? ranks.Count : at, new RankRecord { roleId = role.id, rounds = rounds });
    }

    private GRankItem RankItem(List<RankRecord> ranks, int index)
    {
        RankRecord record = ranks[index];
        Role ranked = roles[record.roleId];
        return new GRankItem { roleid = ranked.id, rolename = ranked.name ?? string.Empty, level = ranked.level, rank = index + 1, rounds = record.rounds };
    }

    // Every role ranked by the list's kind, the highest first and the earlier made first among
    // equals; the first TopListSize of them.
    private Protocol OnTopList(TopList request)
    {
        TopList_Re re = new TopList_Re { toplistid = request.toplistid };
        ConfTopList conf = Config.Get<ConfTopList>(request.toplistid, false);
        if (conf == null)
        {
            re.retcode = NotFound;
            return re;
        }
        bool stars = conf.type == ConfTopList.TopListType.TOPLIST_TYPE_STAR;
        Func<Role, int> value = r => stars ? r.dungeonStars.Values.Sum(s => DataDungeonHistory.CountStars((DungeonStatus)s)) : r.level;
        foreach (Role r in roles.Values.OrderByDescending(value).ThenByDescending(r => stars ? 0 : r.exp).ThenBy(r => r.id).Take(TopListSize))
        {
            re.items.Add(new GTopListItem { roleid = r.id, rolename = r.name ?? string.Empty, level = r.level, rank = re.items.Count + 1, value = value(r) });
        }
        return re;
    }

    // Failures of ItemEquip, ItemForge, ItemSell and ItemUse go as ServerNotify: the client takes
    // those replies as done without reading their retcode.
    private Protocol OnItemEquip(Role role, ItemEquip request)
    {
        GCard card = FindCard(role, request.id.serial);
        if (card == null)
        {
            return Notify(request, NotFound, "no such card");
        }
        if (request.index < 0 || request.index >= EquipSlots || !Config.equipitems.ContainsKey(request.itemid))
        {
            return Notify(request, BadArgument, request.index < 0 || request.index >= EquipSlots ? "no such slot" : "not an equip item");
        }
        if (CountItem(role, request.itemid) < 1)
        {
            return Notify(request, TooFewItems, "item not in the bag");
        }
        TakeItem(role, request.itemid, 1);
        int old = GetEquip(card, request.index);
        if (old != 0)
        {
            AddItem(role, old, 1);
        }
        SetEquip(card, request.index, request.itemid);
        return new ItemEquip_Re { itemid = request.itemid, index = request.index, card = (GCard)card.Clone() };
    }

    private Protocol OnCardItemEvolve(Role role, CardItemEvolve request)
    {
        CardItemEvolve_Re re = new CardItemEvolve_Re();
        GCard card = FindCard(role, request.id.serial);
        if (card == null)
        {
            re.retcode = NotFound;
            return re;
        }
        re.card = (GCard)card.Clone();
        int money = 0;
        bool any = false;
        for (int i = 0; i < EquipSlots; i++)
        {
            ConfEquipItem conf;
            if (Config.equipitems.TryGetValue(GetEquip(card, i), out conf) && conf.evolve_to != 0)
            {
                any = true;
                money += conf.evolve_money;
            }
        }
        re.retcode = !any ? NotAllowed : role.money < money ? CannotPay : Ok;
        if (re.retcode != Ok)
        {
            return re;
        }
        for (int i = 0; i < EquipSlots; i++)
        {
            ConfEquipItem conf;
            if (Config.equipitems.TryGetValue(GetEquip(card, i), out conf) && conf.evolve_to != 0)
            {
                SetEquip(card, i, conf.evolve_to);
            }
        }
        role.money -= money;
        re.card = (GCard)card.Clone();
        re.money = money;
        return re;
    }

    // count level ups of the card for the money that they take: each level's exp (less the exp
    // that the card has in its level), up to the highest level of the role's cards and of the
    // card's exp type.
    private Protocol OnCardUpgrade(Role role, CardUpgrade request)
    {
        CardUpgrade_Re re = new CardUpgrade_Re();
        GCard card = FindCard(role, request.id.serial);
        if (card == null)
        {
            re.retcode = NotFound;
            return re;
        }
        re.card = (GCard)card.Clone();
        ConfCard conf = Config.Get<ConfCard>(card.cardid, false);
        ConfExpType exp = conf != null ? Config.Get<ConfExpType>(conf.exp_type_id, false) : null;
        ConfRoleLevel level = Config.Get<ConfRoleLevel>(role.level, false);
        int max = exp != null && level != null ? Math.Min(exp.level_exp_values.Length, level.card_level_max) : 0;
        int money = 0;
        for (int i = 0; i < request.count && card.level + i < max; i++)
        {
            money += Math.Max(0, exp.level_exp_values[card.level + i] - (i == 0 ? card.exp : 0));
        }
        re.retcode = request.count < 1 ? BadArgument : card.level + request.count > max ? LimitReached : money != request.money ? BadArgument : role.money < money ? CannotPay : Ok;
        if (re.retcode != Ok)
        {
            return re;
        }
        card.level += request.count;
        card.exp = 0;
        role.money -= money;
        re.card = (GCard)card.Clone();
        re.money = money;
        return re;
    }

    // count draws (one or ten) of the lottery, paid in cash or friend points as the shop's config
    // says; each draw is a card or an item of the lottery's pool, picked by weight. A card whose
    // suite the role has with as many stars or more is thrown for the suite's soul stones.
    private Protocol OnLottery(Role role, Lottery request)
    {
        Lottery_Re re = new Lottery_Re { type = request.type, count = request.count };
        bool inCash;
        int cost = TaskLottery.Cost((LotteryType)request.type, request.count, out inCash);
        ConfActivityLotteryWeight pool = Config.Get<ConfActivityLotteryWeight>(request.type, false);
        if (request.count != 1 && request.count != 10)
        {
            re.retcode = BadArgument;
        }
        else if (cost <= 0 || pool == null || pool.weights.Sum(w => Math.Max(w.weight, 0)) <= 0 || !TaskLottery.IsOpen((LotteryType)request.type, VipLevel(role)))
        {
            re.retcode = NotAllowed;
        }
        else if ((inCash ? role.cash : role.friendpoint) < cost)
        {
            re.retcode = CannotPay;
        }
        if (re.retcode != Ok)
        {
            return re;
        }
        if (inCash)
        {
            role.cash -= cost;
            re.cash = cost;
        }
        else
        {
            role.friendpoint -= cost;
            re.friendpoint = cost;
        }
        for (int i = 0; i < request.count; i++)
        {
            ConfActivityLotteryWeight.LotteryWeight drawn = TaskLottery.Pick(pool, random.Next);
            if (drawn.bonus_type == ConfActivityLotteryWeight.LotteryItemBonusType.LOTTERY_ITEM_BONUS_ITEM)
            {
                // Each draw is a slot of its own, so equal items are not put together.
                AddItem(role, drawn.bonusid, drawn.count);
                re.items.Add(new GItem { itemid = drawn.bonusid, count = drawn.count });
            }
            else if (TaskLottery.IsThrownByHigherCard(drawn.bonusid, role.cards.Select(c => c.cardid)))
            {
                ConfCardSuite suite = Config.Get<ConfCardSuite>(Config.Get<ConfCard>(drawn.bonusid).suite);
                AddItem(role, suite.soul_stone_item_id, suite.soul_stone_count);
                re.cards.Add(new GCard { cardid = drawn.bonusid, level = drawn.card_level });
                re.thrown.Add(suite.soul_stone_count);
            }
            else
            {
                re.cards.Add((GCard)NewCard(role, drawn.bonusid, drawn.card_level).Clone());
                re.thrown.Add(0);
            }
        }
        return re;
    }

    private Protocol OnItemForge(Role role, ItemForge request)
    {
        ConfEquipItem conf;
        if (!Config.equipitems.TryGetValue(request.itemid, out conf))
        {
            return Notify(request, NotFound, "not an equip item");
        }
        if (conf.forge_materials.Length == 0)
        {
            return Notify(request, NotAllowed, "no forge recipe");
        }
        RpcDataVector<GItem> materials = new RpcDataVector<GItem>();
        foreach (ConfEquipItem.ForgeMaterial m in conf.forge_materials)
        {
            AddTo(materials, m.itemid, m.count);
        }
        if (materials.Any(m => CountItem(role, m.itemid) < m.count))
        {
            return Notify(request, TooFewItems, "not enough materials");
        }
        if (role.money < conf.forge_money)
        {
            return Notify(request, CannotPay, "not enough money");
        }
        foreach (GItem m in materials)
        {
            TakeItem(role, m.itemid, m.count);
        }
        role.money -= conf.forge_money;
        AddItem(role, request.itemid, 1);
        return new ItemForge_Re { item = new GItem { itemid = request.itemid, count = 1 }, money = conf.forge_money, costitems = materials };
    }

    private Protocol OnItemSell(Role role, ItemSell request)
    {
        ConfItem conf = Config.Get<ConfItem>(request.itemid, false);
        if (request.count < 1)
        {
            return Notify(request, BadArgument, "bad count");
        }
        if (conf == null)
        {
            return Notify(request, NotFound, "no such item");
        }
        if (CountItem(role, request.itemid) < request.count)
        {
            return Notify(request, TooFewItems, "not enough in the bag");
        }
        TakeItem(role, request.itemid, request.count);
        int money = conf.sell_money * request.count;
        role.money += money;
        return new ItemSell_Re { itemid = request.itemid, count = request.count, money = money };
    }

    private Protocol OnItemUse(Role role, ItemUse request)
    {
        ConfItem conf = Config.Get<ConfItem>(request.itemid, false);
        ConfGiftItem gift = conf as ConfGiftItem;
        ConfSpecialItem special = conf as ConfSpecialItem;
        if (request.count < 1)
        {
            return Notify(request, BadArgument, "bad count");
        }
        if (conf == null)
        {
            return Notify(request, NotFound, "no such item");
        }
        if (gift == null && special == null)
        {
            return Notify(request, BadArgument, "item cannot be used");
        }
        if (gift != null && gift.gift_item_type == ConfGiftItem.GiftType.GIFT_ITEM_CHOOSE && !gift.gift_item_bonuses.Any(b => b.id == request.choose_index))
        {
            return Notify(request, BadArgument, "no such choice");
        }
        if (CountItem(role, request.itemid) < request.count)
        {
            return Notify(request, TooFewItems, "not enough in the bag");
        }

        // What the uses give is worked out first and applied only if the answer can be sent.
        ItemUse_Re re = new ItemUse_Re { itemid = request.itemid, count = request.count, choose_index = request.choose_index };
        long serial = role.nextSerial;
        for (int use = 0; use < request.count; use++)
        {
            if (gift != null)
            {
                foreach (ConfGiftItem.Bonus bonus in GiftBonuses(gift, request.choose_index))
                {
                    if (bonus.gift_item_bonus_type == BonusType.GIFT_ITEM_BONUS_CARD)
                    {
                        for (int i = 0; i < bonus.count; i++)
                        {
                            re.cards.Add(new GCard { serial = serial++, cardid = bonus.bonusid, level = bonus.card_level });
                        }
                    }
                    else if (bonus.gift_item_bonus_type == BonusType.GIFT_ITEM_BONUS_ITEM)
                    {
                        AddTo(re.items, bonus.bonusid, bonus.count);
                    }
                }
            }
            else
            {
                int value = special.special_item_value;
                switch (special.special_item_key)
                {
                    case ConfSpecialItem.Type.SPECIAL_ITEM_CASH:
                        re.cash += value;
                        break;
                    case ConfSpecialItem.Type.SPECIAL_ITEM_EXP:
                        re.exp += value;
                        break;
                    case ConfSpecialItem.Type.SPECIAL_ITEM_FRIENDPOINT:
                        re.friendpoint += value;
                        break;
                    case ConfSpecialItem.Type.SPECIAL_ITEM_MONEY:
                        re.money += value;
                        break;
                    case ConfSpecialItem.Type.SPECIAL_ITEM_SPIRIT:
                        re.spirit += value;
                        break;
                    case ConfSpecialItem.Type.SPECIAL_ITEM_VIPEXP:
                        re.vip += value;
                        break;
                }
            }
        }
        if (!Fits(re))
        {
            return Notify(request, TooLarge, "too many at once");
        }

        TakeItem(role, request.itemid, request.count);
        re.count = CountItem(role, request.itemid);
        foreach (GCard card in re.cards)
        {
            role.cards.Add((GCard)card.Clone());
        }
        role.nextSerial = serial;
        foreach (GItem item in re.items)
        {
            AddItem(role, item.itemid, item.count);
        }
        role.cash += re.cash;
        role.exp += re.exp;
        role.friendpoint += re.friendpoint;
        role.money += re.money;
        role.sp += re.spirit;
        role.vipExp += re.vip;
        return re;
    }

    private IEnumerable<ConfGiftItem.Bonus> GiftBonuses(ConfGiftItem gift, int chooseIndex)
    {
        switch (gift.gift_item_type)
        {
            case ConfGiftItem.GiftType.GIFT_ITEM_CHOOSE:
                return gift.gift_item_bonuses.Where(b => b.id == chooseIndex).Take(1);
            case ConfGiftItem.GiftType.GIFT_ITEM_RANDOM:
                return gift.gift_item_bonuses.Length == 0 ? gift.gift_item_bonuses : new[] { gift.gift_item_bonuses[random.Next(gift.gift_item_bonuses.Length)] };
            default:
                return gift.gift_item_bonuses;
        }
    }

    private Protocol OnMuchAward(Role role, MuchAward request)
    {
        if (request.category != AwardGallery)
        {
            return Notify(request, NotAllowed, "award category not handled");
        }
        ConfGallery conf;
        if (!Config.gallerys.TryGetValue(request.value, out conf))
        {
            return Notify(request, NotFound, "no such gallery group");
        }
        if (role.claimedGalleries.Contains(conf.id))
        {
            return Notify(request, AlreadyDone, "award already claimed");
        }
        if (conf.members.Any(id => !role.cards.Any(c => c.cardid == id)))
        {
            return Notify(request, GalleryIncomplete, "a card of the group is missing");
        }
        role.claimedGalleries.Add(conf.id);
        role.cash += conf.cash;
        role.money += conf.money;
        role.friendpoint += conf.friendpoint;
        MuchAward_Re re = new MuchAward_Re { category = request.category, value = request.value, cash = conf.cash, money = conf.money, friendpoint = conf.friendpoint };
        if (conf.item_id != 0 && conf.item_count > 0)
        {
            AddItem(role, conf.item_id, conf.item_count);
            re.items.Add(new GItem { itemid = conf.item_id, count = conf.item_count });
        }
        if (conf.card_id != 0)
        {
            re.cards.Add((GCard)NewCard(role, conf.card_id, Math.Max(conf.card_level, 1)).Clone());
        }
        return re;
    }

    // A mail goes only to a friend, from the role.
    private Protocol OnMailSend(Role role, MailSend request)
    {
        MailSend_Re re = new MailSend_Re();
        if (!role.friends.ContainsKey(request.roleid) || !roles.ContainsKey(request.roleid))
        {
            re.retcode = NotFound;
            return re;
        }
        if (string.IsNullOrWhiteSpace(request.text))
        {
            re.retcode = BadArgument;
            return re;
        }
        re.mail = new GMail { mailid = ++lastMailId, roleid = role.id, rolename = role.name, text = request.text, time = Now() };
        return re;
    }

    private Protocol OnFriendList(Role role)
    {
        FriendList_Re re = new FriendList_Re { friend_timestamp = role.friendTimestamp };
        foreach (long id in role.friends.Keys)
        {
            re.friends.Add(Info(roles[id], role));
        }
        foreach (long id in role.applicants)
        {
            re.applylist.Add(Info(roles[id], role));
        }
        return re;
    }

    private Protocol OnFriendApply(Role role, FriendApply request)
    {
        FriendApply_Re re = new FriendApply_Re();
        Role target;
        if (!roles.TryGetValue(request.roleid, out target))
        {
            re.retcode = NotFound;
        }
        else if (target == role)
        {
            re.retcode = BadArgument;
        }
        else if (role.friends.ContainsKey(target.id) || target.applicants.Contains(role.id))
        {
            re.retcode = AlreadyDone;
        }
        else if (!HasFriendRoom(role) || !HasFriendRoom(target))
        {
            re.retcode = LimitReached;
        }
        if (target != null)
        {
            re.friend = Info(target, role);
        }
        if (re.retcode == Ok)
        {
            target.applicants.Add(role.id);
            target.friendTimestamp++;
        }
        re.friend_timestamp = role.friendTimestamp;
        return re;
    }

    private Protocol OnFriendAgree(Role role, FriendAgree request)
    {
        FriendAgree_Re re = new FriendAgree_Re();
        Role from;
        if (!role.applicants.Contains(request.roleid) || !roles.TryGetValue(request.roleid, out from))
        {
            re.retcode = NotFound;
            re.friend_timestamp = role.friendTimestamp;
            return re;
        }
        if (request.agree == 0)
        {
            if (!HasFriendRoom(role) || !HasFriendRoom(from))
            {
                re.retcode = LimitReached;
                re.friend = Info(from, role);
                re.friend_timestamp = role.friendTimestamp;
                return re;
            }
            role.friends[from.id] = 0;
            from.friends[role.id] = 0;
            from.applicants.Remove(role.id);
            from.friendTimestamp++;
        }
        role.applicants.Remove(from.id);
        role.friendTimestamp++;
        re.friend = Info(from, role);
        re.friend_timestamp = role.friendTimestamp;
        return re;
    }

    private Protocol OnFriendDelete(Role role, FriendDelete request)
    {
        FriendDelete_Re re = new FriendDelete_Re { roleid = request.roleid };
        Role friend;
        if (!role.friends.ContainsKey(request.roleid) || !roles.TryGetValue(request.roleid, out friend))
        {
            re.retcode = NotFound;
        }
        else
        {
            role.friends.Remove(friend.id);
            friend.friends.Remove(role.id);
            role.friendTimestamp++;
            friend.friendTimestamp++;
        }
        re.friend_timestamp = role.friendTimestamp;
        return re;
    }

    private Protocol OnFriendFind(Role role, FriendFind request)
    {
        FriendFind_Re re = new FriendFind_Re();
        string name = request.rolename ?? string.Empty;
        IEnumerable<Role> found = request.roleid != 0
            ? roles.Values.Where(r => r.id == request.roleid)
            : roles.Values.Where(r => r.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
        foreach (Role r in found.Where(r => r != role).Take(FindLimit))
        {
            re.results.Add(Info(r, role));
        }
        return re;
    }

    private Protocol OnFriendRecommend(Role role)
    {
        FriendRecommend_Re re = new FriendRecommend_Re();
        List<Role> candidates = roles.Values.Where(r => r != role && !role.friends.ContainsKey(r.id) && !r.applicants.Contains(role.id)).ToList();
        while (candidates.Count > 0 && re.recommends.Count < RecommendLimit)
        {
            int pick = random.Next(candidates.Count);
            re.recommends.Add(Info(candidates[pick], role));
            candidates.RemoveAt(pick);
        }
        foreach (KeyValuePair<long, int> friend in role.friends)
        {
            re.friendids.Add(new GFriendPoint { roleid = friend.Key, friendpoint = friend.Value });
        }
        return re;
    }

    private static int VipLevel(Role role)
    {
        DataVip vip = new DataVip();
        vip.RefreshVipExp(role.vipExp);
        return vip.level;
    }

    private GRoleData RoleData(Role role)
    {
        GRoleData data = new GRoleData
        {
            roleid = role.id,
            rolename = role.name,
            level = role.level,
            exp = role.exp,
            money = role.money,
            cash = role.cash,
            sp = role.sp,
            last_sp_update = role.lastSpUpdate,
            friendpoint = role.friendpoint,
            friend_max_by_cash = role.friendMaxByCash,
            vip_exp = role.vipExp,
            nextserial = role.nextSerial,
            server_in_fight_dungeon_id = role.dungeonId,
        };
        data.gallery_awards.AddRange(role.claimedGalleries);
        data.tutorials.AddRange(role.tutorials);
        foreach (GCard card in role.cards)
        {
            data.cards.Add((GCard)card.Clone());
        }
        foreach (GItem item in role.items)
        {
            data.items.Add((GItem)item.Clone());
        }
        if (role.teams.Count > 0)
        {
            data.team = (GTeam)role.teams[0].Clone();
        }
        foreach (KeyValuePair<int, int> stars in role.dungeonStars)
        {
            data.dungeons.Add(new GDungeonStatus { dungeonid = stars.Key, status = stars.Value });
        }
        return data;
    }

    // What viewer sees of role: friendpoint is the points between the two.
    private GRoleInfo Info(Role role, Role viewer)
    {
        GRoleInfo info = new GRoleInfo { roleid = role.id, rolename = role.name, level = role.level, last_login_time = role.lastLoginTime };
        GCard main = role.teams.Count > 0 && role.teams[0].cards.Count > 0 ? FindCard(role, role.teams[0].cards[0].serial) : null;
        if (main != null)
        {
            info.main_card = (GCard)main.Clone();
        }
        int points;
        if (viewer.friends.TryGetValue(role.id, out points))
        {
            info.friendpoint = points;
        }
        return info;
    }

    private static bool HasFriendRoom(Role role)
    {
        return role.friends.Count < Config.roleconst.friend_max + role.friendMaxByCash;
    }

    private GDungeon NewDungeon(ConfDungeon conf, int regionid)
    {
        GDungeon dungeon = new GDungeon { dungeonid = conf.id, regionid = regionid, seed = random.Next() };
        foreach (int battleid in conf.battles)
        {
            GDungeonBattle battle = new GDungeonBattle { battleid = battleid };
            if (conf.drop_item != 0 && conf.drop_count > 0)
            {
                battle.drops.Add(new GItem { itemid = conf.drop_item, count = conf.drop_count });
            }
            dungeon.battles.Add(battle);
        }
        return dungeon;
    }

    private static int SpMax(Role role)
    {
        ConfRoleLevel conf = Config.Get<ConfRoleLevel>(role.level, false);
        return conf != null ? conf.sp_max : 0;
    }

    // As the client counts it: stamina grows again from the moment it falls below full.
    private static void SpendSp(Role role, int cost)
    {
        if (role.sp >= SpMax(role))
        {
            role.lastSpUpdate = Now();
        }
        role.sp -= cost;
    }

    private static GCard NewCard(Role role, int cardid, int level)
    {
        GCard card = new GCard { serial = role.nextSerial++, cardid = cardid, level = level };
        role.cards.Add(card);
        return card;
    }

    private static GCard FindCard(Role role, long serial)
    {
        return role.cards.FirstOrDefault(c => c.serial == serial);
    }

    private static int GetEquip(GCard card, int index)
    {
        switch (index)
        {
            case 0:
                return card.equip0;
            case 1:
                return card.equip1;
            case 2:
                return card.equip2;
            default:
                return card.equip3;
        }
    }

    private static void SetEquip(GCard card, int index, int itemid)
    {
        switch (index)
        {
            case 0:
                card.equip0 = itemid;
                break;
            case 1:
                card.equip1 = itemid;
                break;
            case 2:
                card.equip2 = itemid;
                break;
            default:
                card.equip3 = itemid;
                break;
        }
    }

    private static int CountItem(Role role, int itemid)
    {
        GItem stack = role.items.FirstOrDefault(i => i.itemid == itemid);
        return stack != null ? stack.count : 0;
    }

    private static void AddItem(Role role, int itemid, int count)
    {
        AddTo(role.items, itemid, count);
    }

    // Takes count of an item that the bag holds; an emptied stack leaves the bag.
    private static void TakeItem(Role role, int itemid, int count)
    {
        GItem stack = role.items.First(i => i.itemid == itemid);
        stack.count -= count;
        if (stack.count <= 0)
        {
            role.items.Remove(stack);
        }
    }

    private static void AddTo(List<GItem> items, int itemid, int count)
    {
        GItem stack = items.FirstOrDefault(i => i.itemid == itemid);
        if (stack != null)
        {
            stack.count += count;
        }
        else
        {
            items.Add(new GItem { itemid = itemid, count = count });
        }
    }

    private static bool Fits(Protocol p)
    {
        try
        {
            Protocol.Encode(p);
            return true;
        }
        catch (ProtocolException)
        {
            return false;
        }
    }

    private class RankRecord
    {
        public long roleId;
        public int rounds;
    }

    private class Account
    {
        public string name;
        public long userId;
        public long roleId;
    }

    private class Role
    {
        public long id;
        public string name;
        public int level;
        public int exp;
        public int money;
        public int cash;
        public int sp;
        public long lastSpUpdate;
        public int friendpoint;
        public int friendMaxByCash;
        public int vipExp;
        public long nextSerial = 1;
        public long lastLoginTime;
        public readonly List<GCard> cards = new List<GCard>();
        public readonly List<GItem> items = new List<GItem>();
        public readonly List<GTeam> teams = new List<GTeam>();
        // The dungeon the role is in and its fight, 0 when in none.
        public int dungeonId;
        public int fightId;
        // The dungeons won in (DungeonFinish); only these can be swept with DungeonWipe.
        public readonly HashSet<int> clearedDungeons = new HashSet<int>();
        // The stars got in each dungeon, one bit each.
        public readonly Dictionary<int, int> dungeonStars = new Dictionary<int, int>();
        public readonly HashSet<int> claimedGalleries = new HashSet<int>();
        // The tutorials the client has played, as it last sent them.
        public readonly List<int> tutorials = new List<int>();
        // Each friend's role id and the friend points between the two.
        public readonly Dictionary<long, int> friends = new Dictionary<long, int>();
        // The roles that asked this one to be friends, oldest first.
        public readonly List<long> applicants = new List<long>();
        // Grows on every change of the friend list or the requests to this role.
        public long friendTimestamp;
    }
}
