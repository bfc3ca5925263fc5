using System.Collections.Generic;
using System.Linq;
using Dravonix.Unity;

namespace Dravonix
{
    /// <summary>
    /// What the role buys with cash (stamina, money), and cash for real money through the SDK.
    /// Purchases with cash change the role only as the server accepts them.
    /// </summary>
    public class ShopMan : Bean<ShopMan>
    {
        private static DataRoleSystem Role
        {
            get { return Bean<GameData>.Instance.net.role; }
        }

        /// <summary>
        /// Fills the stamina for shopconst.buy_sp_cost cash.
        /// </summary>
        public WaitResult<CommitResult> CommitBuySp()
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuySp.Result>(new TaskBuySp(Config.shopconst.buy_sp_cost), r =>
            {
                DataRoleSystem role = Role;
                role.sp = r.sp;
                role.last_sp_update = Bean<TimeMan>.Instance.CurTime();
                Bean<RoleMan>.Instance.SetCash(role.cash - r.coin_cost);
            }, null);
        }

        /// <summary>
        /// shopconst.buy_money_value money for buy_money_cost cash; the server gives the new money
        /// and cash.
        /// </summary>
        public WaitResult<CommitResult> CommitBuyMoney()
        {
            return Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuyMoney.Result>(new TaskBuyMoney(Config.shopconst.buy_money_cost), r =>
            {
                DataRoleSystem role = Role;
                role.money = r.money;
                Bean<RoleMan>.Instance.SetCash(r.coin_cost);
            }, null);
        }

        /// <summary>
        /// The cash items on sale, cheapest first; none unless the shop sells cash here.
        /// </summary>
        public IEnumerable<ConfAddCash> CashItems
        {
            get
            {
                return Bean<SDKMan>.Instance.IsShopCashEnabled ? Config.addcashs.Values.OrderBy(c => c.price) : Enumerable.Empty<ConfAddCash>();
            }
        }

        /// <summary>
        /// Asks the SDK to take the payment; the cash comes only when the server confirms it.
        /// </summary>
        public void PayForCash(ConfAddCash item)
        {
            Bean<SDKMan>.Instance.Pay(item.price, item.cash, item.product, Locale.L(item.desc));
        }
    }
}
