/*
 * BuildShop assembles the shop window beside a game controller with its DataBase and a HUD coins
 * label, fills the remaining fields through Fill, and runs the first frame so that Start copies
 * the prices. Cost and Label read by reflection the GameControll pack cost and the shop price
 * label for each product ID. Tests deliver purchases through ProcessPurchaseQSDK, the store
 * callbacks and unilimitedFreeHours, then check prefs, labels and window state.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// The order matters: the ID at index i matches GameControll field pack(i+1)cost, and only
    /// indices 4 to 14 have price labels.
    /// </summary>
    static readonly string[] Ids = { "promo_1", "promo_2", "promo_3", "promo_4", "bundle_1", "bundle_2", "bundle_3", "bundle_4",
        "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "coins_6", "coins_7", "ruleta_espe", "dlc_pack", "time_offer" };

    SellItemIAP_Promo shop;
    GameControll game;
    Text hudCoins;

    // The shop window as the scene holds it: labels, promos, tabs, the DLC pack and the HUD's coins label; then the first frame.
    void BuildShop(int coins = 0)
    {
        // Coins are set before the first frame so that the coins labels start with this value.
        PlayerPrefs.SetInt("coins", coins);
        game = Make<GameControll>("GameControll");
        game.dataBase = game.gameObject.AddComponent<DataBase>();
        hudCoins = Make<Text>("HudCoins");
        // The tag is set so the coins refresh reaches this label; the purchase test expects it to
        // show 150.
        hudCoins.tag = "CoinsTxt";
        hudCoins.gameObject.AddComponent<GetCoins>();
        shop = Make<SellItemIAP_Promo>("Shop");
        shop.gameObject.AddComponent<WindowAnimation>();
        var t = shop.transform;
        shop.DlcTutorial = Make<ShowButtonUI>("DlcTutorialButton", t);
        shop.DlcTutorial.gameObject.SetActive(false);
        shop.fitContent = Make<ContentSizeFitter>("Content", t);
        Fill(shop);
        shop.coinsStore.AddComponent<Text>();
        shop.coinsStore.AddComponent<GetCoins>();
        shop.canvasTab.AddComponent<ChangeOrder>();
        // The DLC pack is moved under its own DlcTab child, so the DLC test can see that tab
        // switch off as well.
        shop.dlcPack.transform.SetParent(Child("DlcTab", t).transform);
        shop.unlimitedLives.SetActive(false);
        Host.Frame();
    }

    static GameObject Child(string name, Transform parent)
    {
        // A RectTransform is used so that the child fits into the UI hierarchy; the false argument
        // keeps its local layout.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// For example, i = 0 reads the field pack1cost.
    /// </summary>
    float Cost(int i) { return (float)typeof(GameControll).GetField("pack" + (i + 1) + "cost").GetValue(game); }

    /// <summary>
    /// For example, "bundle_1" reads the field bundle1.
    /// </summary>
    string Label(string id) { return ((Text)typeof(SellItemIAP_Promo).GetField(id.Replace("_", "")).GetValue(shop)).text; }

    [Fact]
    public void StartFillsEveryPackCostAndThePriceLabelsFromTheProductList()
    {
        BuildShop();
        for (int i = 0; i < Ids.Length; i++)
            Assert.Equal((float)CListProduct.getProdutById(Ids[i]).Price, Cost(i));
        for (int i = 4; i < 15; i++)
            Assert.Equal(CListProduct.getProdutById(Ids[i]).TextPrice, Label(Ids[i]));
    }

    [Fact]
    public void ProcessPurchaseQSDKDeliversCoinsItemsAndDisablesTheBoughtPromo()
    {
        BuildShop(100);
        PlayerPrefs.SetInt("promo2", 1);
        shop.setCant(50);
        shop.ProcessPurchaseQSDK("promo_2");
        // 100 coins plus the 50 set by setCant gives 150, shown in both labels. promo_2 also gives
        // 6 of each power-up, clears and hides promo2 while promo1 stays, closes the tab canvas
        // and logs its fiksu cost.
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Assert.Equal("150", shop.coinsStore.GetComponent<Text>().text);
        Assert.Equal("150", hudCoins.text);
        Assert.Equal(6, PlayerPrefs.GetInt("ColorPowerUp"));
        Assert.Equal(6, PlayerPrefs.GetInt("NumberBoxesPowers"));
        Assert.Equal(0, PlayerPrefs.GetInt("promo2"));
        Assert.False(shop.promo2.activeSelf);
        Assert.True(shop.promo1.activeSelf);
        Assert.False(shop.canvasTab.activeSelf);
        Assert.False(shop.loadingScreen.activeSelf);
        Assert.Equal(1, game.getPurchasesCount());
        Assert.Contains(Host.Logs, l => l.Contains("fiksuCost 2 2"));
    }

    [Fact]
    public void DlcPackIsCountedClosesTheShopAndShowsTheTutorialButton()
    {
        BuildShop();
        var window = shop.GetComponent<WindowAnimation>();
        window.ShowWindow();
        // The window is open for 0.5 s before the purchase and has 0.5 s after it to close.
        Host.Run(0.5f);
        shop.ProcessPurchaseQSDK("dlc_pack");
        Host.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("DLCNumber"));
        Assert.False(shop.dlcPack.activeSelf);
        Assert.False(shop.dlcPack.transform.parent.gameObject.activeSelf);
        Assert.True(shop.DlcTutorial.gameObject.activeSelf);
        Assert.True(window.IsClosed);
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void UnlimitedFreeHoursGivesUnlimitedLivesThroughTakeTime()
    {
        BuildShop();
        var director = Make<TakeTime>("LifesDirector");
        Host.Frame();
        // 3600 s of free time turns on Unlimited, resets lives to 4 and starts TakeTime's
        // countdown; the range allows for one second passing.
        shop.unilimitedFreeHours(3600);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Unlimited"));
        Assert.Equal(4, PlayerPrefs.GetInt("Lifes"));
        Assert.False(shop.Lives.activeSelf);
        Assert.True(shop.unlimitedLives.activeSelf);
        Assert.InRange(director.getActualSeconds(), 3599, 3600);
    }

    [Fact]
    public void FreeHoursNeverShortenLongerUnlimitedLivesWhichEndOnceTheirTimeIsUp()
    {
        BuildShop();
        var director = Make<TakeTime>("LifesDirector");
        Host.Frame();
        director.UnlimitedLivesActive(7200);
        // Sixty free seconds do not shorten the 7200 s already running, so the regular lives stay
        // shown.
        shop.unilimitedFreeHours(60);
        Assert.True(shop.Lives.activeSelf);
        Assert.InRange(director.getActualSeconds(), 7199, 7200);
        // The stored end is one second in the past, so on the next frame the countdown reads 0 and
        // Unlimited is cleared.
        PlayerPrefs.SetString("UnlimitedLivesEnd", "" + (long.Parse(MartianTools.Tools.getNowTimeStamp()) - 1));
        Host.Frame();
        Assert.Equal(0, director.getActualSeconds());
        Assert.Equal(0, PlayerPrefs.GetInt("Unlimited"));
    }

    [Fact]
    public void PromoFlagClearsOnlyWhenAllFourPromosAreBoughtAndOnlyPromo1AndTimeOfferCloseTheShop()
    {
        BuildShop();
        var window = shop.GetComponent<WindowAnimation>();
        PlayerPrefs.SetInt("promo", 1);
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("promo" + i, 1);
        foreach (var id in new[] { "promo_2", "promo_1", "promo_3", "coins_1" })
        {
            window.ShowWindow();
            shop.ProcessPurchaseQSDK(id);
            // Of these four purchases only promo_1 closes the window, and the promo flag stays at
            // 1 while promo_4 is still unbought.
            Assert.Equal(id == "promo_1", window.IsClosed);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("promo"));
        shop.ProcessPurchaseQSDK("time_offer");
        Assert.True(window.IsClosed);
        shop.ProcessPurchaseQSDK("promo_4");
        Assert.Equal(0, PlayerPrefs.GetInt("promo"));
    }

    [Fact]
    public void OpeningOrClosingTheShopRefreshesItsCoinsLabel()
    {
        BuildShop(10);
        PlayerPrefs.SetInt("coins", 70);
        Host.Frame();
        // The label keeps the value from the build until the window opens or closes.
        Assert.Equal("10", shop.coinsStore.GetComponent<Text>().text);
        shop.GetComponent<WindowAnimation>().ShowWindow();
        Host.Frame();
        Assert.Equal("70", shop.coinsStore.GetComponent<Text>().text);
        PlayerPrefs.SetInt("coins", 90);
        shop.GetComponent<WindowAnimation>().HideWindow();
        Host.Frame();
        Assert.Equal("90", shop.coinsStore.GetComponent<Text>().text);
    }

    [Fact]
    public void StoreCallbacksSetPricesFromTheStoreAndDeliverOnlyTheAskedProduct()
    {
        BuildShop();
        var store = new StandInStoreController();
        // Product i is priced at i + 1.99 with the label "€(i+1),99"; for example, index 0 is 1.99
        // with "€1,99".
        for (int i = 0; i < Ids.Length; i++) store.AddProduct(Ids[i], "€" + (i + 1) + ",99", i + 1.99m, "EUR");
        shop.OnInitialized(store, new StandInExtensionProvider());
        Assert.Equal("€1,99", shop.pack1Win.text);
        Assert.Equal("" + 3.98m, shop.pack1Old.text);
        // Only indices 4 and up are checked against the store prices.
        for (int i = 4; i < Ids.Length; i++)
            Assert.Equal((float)(i + 1.99m), Cost(i));
        for (int i = 4; i < 15; i++)
            Assert.Equal("€" + (i + 1) + ",99", Label(Ids[i]));
        Assert.Equal("€17,99", shop.dlc.text);
        Assert.Equal("€18,99", shop.timeOffer.text);
        Assert.Equal("EUR", game.coin);
        Assert.False(shop.offerImg2.activeSelf);

        shop.setItem("coins_1");
        shop.setCant(500);
        // ProcessPurchase returns Complete even for a product other than the one asked for, and
        // then delivers nothing.
        Assert.Equal(PurchaseProcessingResult.Complete, shop.ProcessPurchase(new PurchaseEventArgs(store.products.WithID("coins_2"))));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        shop.ProcessPurchase(new PurchaseEventArgs(store.products.WithID("coins_1")));
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));

        shop.loadingScreen.SetActive(true);
        // A failed purchase hides the loading screen.
        shop.OnPurchaseFailed(store.products.WithID("coins_1"), PurchaseFailureReason.UserCancelled);
        Assert.False(shop.loadingScreen.activeSelf);
    }
}
