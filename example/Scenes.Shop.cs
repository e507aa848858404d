using UnityEngine;
using UnityEngine.UI;

// "Window/ShopWindow": the Shop window (GameWindowInterface.OpenWindow(GameWindow.Shop)) with its coin packs,
// the remove-ads pack and the special offer's place (SpecialOfferLoader puts the offer item there).
public static partial class Scenes
{
    static partial void RegisterShop()
    {
        EngineHost.RegisterPrefab("Window/ShopWindow", BuildShopWindow);
    }

    static GameObject BuildShopWindow()
    {
        GameObject root = Ui("ShopWindow", null);
        Add<Shop>(root).windowType = GameWindow.Shop;
        Transform packs = Ui("Packs", root.transform).transform;
        CoinPack("Pack1", packs, "Coins1000_0.99", 1000, 0.99f, false);
        CoinPack("Pack2", packs, "Coins6000_4.99", 6000, 4.99f, false);
        CoinPack("Pack3", packs, "Coins15000_9.99", 15000, 9.99f, false);
        CoinPack("Pack4", packs, "Coins40000_19.99", 40000, 19.99f, false);
        CoinPack("RemoveAds", packs, "RemoveAds_2.99", 3000, 2.99f, true);
        Add<SpecialOfferLoader>(Img("SpecialOffer", root.transform).gameObject).specialOfferStoreItemPrefab = BuildSpecialOfferItem();
        return root;
    }

    // A pack as the editor's FillInfo context menu left it: its coins and price shown, Buy wired to ClickBuy.
    static void CoinPack(string name, Transform parent, string key, int coins, float price, bool removeAd)
    {
        BuyCashButton pack = Add<BuyCashButton>(Ui(name, parent));
        pack.key = key;
        pack.AddCoin = coins;
        pack.price = price;
        pack.removeAd = removeAd;
        pack.coinText = Label("Coins", pack.transform);
        pack.priceText = Label("Price", pack.transform);
        pack.FillInfo();
        Btn("Buy", pack.transform, pack, "ClickBuy");
    }

    // The special offer's store item (a prefab of its own, built here as an asset).
    static GameObject BuildSpecialOfferItem()
    {
        GameObject item = Ui("SpecialOfferItem", null);
        Label("Offer", item.transform, "10000 coins, no ads: $1.99");
        SpecialOfferButton buy = Add<SpecialOfferButton>(Btn("Buy", item.transform, null, null).gameObject);
        buy.GetComponent<Button>().onClick.AddPersistentListener(buy, "ClickBuy");
        buy.key = "SpecialOffer_1.99";
        buy.AddCoin = 10000;
        buy.removeAd = true;
        return item;
    }
}
