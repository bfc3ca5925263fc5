/*
 * Shows the shop screen. Awake builds the stamina and money buttons once; each commits a buy
 * through ShopMan and waits for the result. Show sets their labels from the shop config and
 * rebuilds one cash button per ShopMan cash item. An accepted buy refreshes the main menu's bars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

/// <summary>
/// The shop: stamina (BuySp) and money (BuyMoney) for cash, and where the shop sells cash, a
/// button per cash item (Cash0, Cash1...) that asks for the payment.
/// </summary>
public class GUIShop : UIElemScreen
{
    public class Cmd
    {
    }

    private Cmd cmd;
    private UILabel buySp;
    private UILabel buyMoney;
    private GameObject cashItems;

    void Awake()
    {
        UiWidgets.Label(gameObject, "Title", Locale.L("mainmenu.shop.title"));
        // The button's UILabel is kept so that Show can set its text with the current cost.
        buySp = UiWidgets.Button(gameObject, "BuySp", "", () => Co.Start(Buy(Bean<ShopMan>.Instance.CommitBuySp()))).GetComponent<UILabel>();
        buyMoney = UiWidgets.Button(gameObject, "BuyMoney", "", () => Co.Start(Buy(Bean<ShopMan>.Instance.CommitBuyMoney()))).GetComponent<UILabel>();
        cashItems = UiWidgets.Add(gameObject, "CashItems");
    }

    public override void Show(object command, UIStack stack, object lastResult)
    {
        cmd = (Cmd)command;
        ConfShopConst shop = Config.shopconst;
        buySp.text = Locale.L("mainmenu.shop.buysp", shop.buy_sp_cost);
        buyMoney.text = Locale.L("mainmenu.shop.buymoney", shop.buy_money_value, shop.buy_money_cost);
        cashItems.ClearAllChild();
        int i = 0;
        foreach (ConfAddCash item in Bean<ShopMan>.Instance.CashItems)
        {
            // The item is copied to a local so that each lambda pays for its own item.
            ConfAddCash paid = item;
            // The price gets two decimals in the invariant culture, so 6 shows as 6.00 with a dot
            // in every locale.
            UiWidgets.Button(cashItems, "Cash" + i++, Locale.L("mainmenu.shop.cash", item.cash, item.price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)), () => Bean<ShopMan>.Instance.PayForCash(paid));
        }
        gameObject.SetActive(true);
    }

    private IEnumerator Buy(WaitResult<CommitResult> wait)
    {
        yield return wait.Wait();
        // The bars are refreshed only when the commit is accepted; a refused commit changes
        // nothing here.
        if (wait.Result.IsAccpeted)
        {
            Bean<SceneMainMenu>.Instance.GetGui().RefreshBars();
        }
    }

    public override ICollection<Type> GetCommandTypes()
    {
        return new[] { typeof(Cmd) };
    }

    public override object Command
    {
        get { return cmd; }
    }
}
