// The host's part: the shop overlay and the money bar, as the editor laid them out in every scene
// that opens the shop (menu, journey, courts).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"Shop" under the canvas: tabs 0-4 under "ShopPanelManager", Return, the coin store.</summary>
    public static ShopPanel Shop(Transform canvas, GameObject ads)
    {
        var shopAnim = Panel(canvas, "Shop");
        var shop = shopAnim.gameObject.AddComponent<ShopPanel>();
        var t = shop.transform;
        shop._menuManager = Go("ShopPanelManager", t).AddComponent<PanelManager>();
        shop._mainMenu = Panel(t, "Panel_Main");
        shop._coinPanel = Panel(t, "Panel_Gold");
        shop._cashPanel = Panel(t, "Panel_Cash");
        shop._ballPanel = Panel(t, "Panel_Ball");
        shop._energyPanel = Panel(t, "Panel_Energy");
        Btn(shop._mainMenu.transform, "Coins", shop, "OpenPanel", 1);
        Btn(shop._mainMenu.transform, "Cash", shop, "OpenPanel", 2);
        Btn(shop._mainMenu.transform, "Balls", shop, "OpenPanel", 3);
        Btn(shop._mainMenu.transform, "Energy", shop, "OpenPanel", 4);
        Btn(t, "Return", shop, "Return");
        shop._coinPrefab = Host.Prefab("Coin", p => p.AddComponent<Image>().sprite = new Sprite("coin"));
        shop._cashPrefab = Host.Prefab("CashIcon", p => p.AddComponent<Image>().sprite = new Sprite("cash"));

        var store = Go("CoinStore", shop._coinPanel.transform).AddComponent<CoinStore>();
        store.adsObject = ads;
        store._itemPrefab = Host.Prefab("PurchaseItem", p =>
        {
            var item = p.AddComponent<PurchaseItem>();
            item._image = Picture(p.transform, "Image");
            item._addText = Label(p.transform, "Add");
            item._oldCountText = Label(p.transform, "OldCount");
            item._nowCountText = Label(p.transform, "NowCount");
            item._priceText = Label(p.transform, "Price");
            Btn(p.transform, "Buy", item, "Buy");
        });
        return shop;
    }

    /// <summary>The money bar: coins, cash, energy and its countdown, and the three add buttons.</summary>
    public static MoneyBarCore MoneyBar(Transform canvas)
    {
        var bar = Go("MoneyBar", canvas).AddComponent<MoneyBarCore>();
        var t = bar.transform;
        bar._coinText = Label(t, "Coin");
        bar._cashText = Label(t, "Cash");
        bar._energyText = Label(t, "Energy");
        bar._energyCDText = Label(t, "EnergyCD");
        Btn(t, "AddCoin", bar, "AddCoin");
        Btn(t, "AddCash", bar, "AddCash");
        Btn(t, "AddEnergy", bar, "AddEnergy");
        return bar;
    }
}
