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
        var title = Picture(t, "Title");
        shop._mainMenu = Tab(t, "Panel_Main", title, "title_shop");
        shop._coinPanel = Tab(t, "Panel_Gold", title, "title_coins");
        shop._cashPanel = Tab(t, "Panel_Cash", title, "title_cash");
        shop._ballPanel = Tab(t, "Panel_Ball", title, "title_balls");
        shop._energyPanel = Tab(t, "Panel_Energy", title, "title_energy");
        Btn(shop._mainMenu.transform, "Coins", shop, "OpenPanel", 1);
        Btn(shop._mainMenu.transform, "Cash", shop, "OpenPanel", 2);
        Btn(shop._mainMenu.transform, "Balls", shop, "OpenPanel", 3);
        Btn(shop._mainMenu.transform, "Energy", shop, "OpenPanel", 4);
        Btn(t, "Return", shop, "Return");
        shop._coinPrefab = Icon("Coin", "coin");
        shop._cashPrefab = Icon("CashIcon", "cash");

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

    /// <summary>A shop tab, whose ShopTitle shows its title on the shop's title image.</summary>
    static Animator Tab(Transform shop, string name, Image title, string sprite)
    {
        var tab = Panel(shop, name);
        var shopTitle = tab.gameObject.AddComponent<ShopTitle>();
        shopTitle._titleImage = title;
        shopTitle._titleSprite = new Sprite(sprite);
        return tab;
    }

    /// <summary>The icon prefab a recharge effect drops.</summary>
    static GameObject Icon(string name, string sprite)
    {
        return Host.Prefab(name, p => p.AddComponent<Image>().sprite = new Sprite(sprite));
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
