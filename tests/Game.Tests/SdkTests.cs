/*
 * Launch builds the launch objects: the MarReceive bridge with its login and pay examples, the
 * ads, the gift screen, a gift exchange with a single "coins" item, the game controller and the
 * shop. It then runs two frames. Tests push JSON messages into the bridge through Send and read
 * outgoing requests back from AndroidActivity.Received as (type, msg) pairs, with Last giving the
 * newest. The fields keep the built objects between Launch and the assertions. Hud adds a level
 * HUD for the tests about ads.
 */
using System;
using System.Linq;
using Martian;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The SDK bridge (jobs 1-6): the launch objects, a gift screen and the shop, answered by the stand-in activity.</summary>
public class SdkTests : SceneTest
{
    MarReceive sdk;
    ExampleGifts gifts;
    ChinaGiftExchange exchange;
    SellItemIAP_Promo shop;
    GameControll game;
    /// <summary>
    /// Counts calls of the coins gift item's reward event.
    /// </summary>
    int rewards;

    /// <summary>Builds the scene, then runs the first frame (Start: listeners register, ads load) and the one with the answers.</summary>
    void Launch(Action beforeFirstFrame = null)
    {
        var launch = new GameObject("Launch");
        launch.AddComponent<GameData>();
        sdk = Make<MarReceive>("SDK", launch.transform);
        sdk.gameObject.AddComponent<ExampleLogin>();
        sdk.gameObject.AddComponent<ExamplePay>();
        Make<ExampleAds>("ExampleAds", launch.transform);

        gifts = Make<ExampleGifts>("Gifts");
        gifts.btnGetGift = Make<Button>("Get", gifts.transform);
        gifts.InputField = Make<InputField>("Code", gifts.transform);
        gifts.InputField.textComponent = Make<Text>("CodeText", gifts.InputField.transform);
        gifts.textmsg = Make<Text>("Message", gifts.transform);
        exchange = Make<ChinaGiftExchange>("Exchange");
        var item = new ChinaGiftItem { id = "coins" };
        // Each call of the reward event adds 1, so the tests can count how many units were
        // granted.
        item.reward.AddListener(() => rewards++);
        exchange.mGiftList = new System.Collections.Generic.List<ChinaGiftItem> { item };

        game = Make<GameControll>("GameControll");
        game.dataBase = Make<DataBase>("DataBase");
        shop = Make<SellItemIAP_Promo>("Shop");
        Fill(shop);
        shop.coinsStore.AddComponent<Text>();
        shop.coinsStore.AddComponent<GetCoins>();
        shop.canvasTab.AddComponent<ChangeOrder>();
        // The callback runs before the first frame, so any objects it adds start in that same
        // frame.
        beforeFirstFrame?.Invoke();
        Host.Frame();
        Host.Frame();
    }

    /// <summary>The level's HUD beside the launch objects, with the button the rewarded video reports to; level 12 of 15 won before.</summary>
    GameHuds Hud()
    {
        PlayerPrefs.SetInt("allowDataCollection", 1);
        PlayerPrefs.SetInt("levelPlayed", 12);
        SqlQuery.saveLevel(15, 3);
        GameHuds hud = null;
        Launch(() =>
        {
            Fill(game);
            Fill(game.soundControll);
            Fill(hud = Make<GameHuds>("Hud"));
            // The HUD is set on the camera control, which is where the game controller's parts
            // refer to it.
            game.cameraControll.gameHuds = hud;
            hud.moreMovesWindow.gameObject.AddComponent<InGameWindow>();
            hud.textTap.gameObject.AddComponent<Text>();
            Make<VideoAd>("VideoAdButton");
        });
        return hud;
    }

    /// <summary>
    /// The bridge is found by the name MarReceive and called through SendMessage on the method
    /// recieveMessageFromAndroid.
    /// </summary>
    static void Send(string json) => GameObject.Find("MarReceive").SendMessage("recieveMessageFromAndroid", json);

    static (int type, string msg) Last => AndroidActivity.Received.Last();

    [Fact]
    public void IncomingMessagesReachTheListenerOfTheirCode()
    {
        bool? paid = null;
        // Calling Result before the first frame already stores coins_2 as the shop's item.
        Launch(() => sdk.Result(0, "coins_2", "o0"));
        Assert.Equal("coins_2", SellItemIAP_Promo.item);
        sdk.onPayCallbackEvent += (result, goods, order) => paid = result == 1 && goods == "coins_1" && order == "o1";

        // A type 3 message leaves isLogin false.
        Send("{\"type\":3,\"msg\":\"\"}");
        Assert.False(sdk.isLogin);
        Send("{\"type\":20,\"msg\":\"\"}");
        // After the type 20 message, Showinter asks to load an interstitial (13) instead of
        // showing one.
        ExampleAds.GetInstance().Showinter();
        Assert.Equal((13, ""), Last);
        // The msg field holds a second JSON object as a string, with payResult, productId and
        // orderId; the callback sees result 1, coins_1 and o1.
        Send("{\"type\":31,\"msg\":\"{\\\"payResult\\\":\\\"1\\\",\\\"productId\\\":\\\"coins_1\\\",\\\"orderId\\\":\\\"o1\\\"}\"}");
        Assert.True(paid);
        Assert.Equal("coins_1", SellItemIAP_Promo.item);
        // A propNumber of 0 gives the failure text.
        Send("{\"type\":32,\"msg\":\"{\\\"propNumber\\\":0,\\\"propType\\\":\\\"\\\",\\\"msg\\\":\\\"\\\"}\"}");
        Assert.Equal("道具兑换失败", gifts.textmsg.text);
    }

    [Fact]
    public void OutgoingRequestsReachTheActivityWithTheirCodeAndText()
    {
        Launch();
        AndroidActivity.Received.Clear();
        MarReceive m = MarReceive.GetInstance();
        m.Login();
        m.Pay(600, "coins_2", "Name coins_2", "Desc coins_2");
        m.Gift("ABC");
        m.ShowBanner();
        m.ShowSplash();
        m.LoadInters();
        m.ShowInters();
        m.LoadReward();
        m.ShowReward();
        m.Exit();
        m.queryGameData("http://x/y");
        m.setPropDeliveredComplete("order9");
        // Pay sends price, product ID, name and description as JSON keys in that order; Gift,
        // queryGameData and setPropDeliveredComplete send their string unchanged, and the other
        // requests send an empty message.
        Assert.Equal(new[] {
            (1, ""), (2, "{\"Price\":600,\"ProductId\":\"coins_2\",\"ProductName\":\"Name coins_2\",\"ProductDesc\":\"Desc coins_2\"}"),
            (6, "ABC"), (4, ""), (11, ""), (13, ""), (3, ""), (14, ""), (5, ""), (8, ""), (12, "http://x/y"), (7, "order9") },
            AndroidActivity.Received);
        Assert.False(m.isSupportExit());
    }

    [Fact]
    public void SdkReadyAsksForTheLoginAndItsAnswerSetsIsLogin()
    {
        Launch();
        // The login request goes out at start, and its answer in the second frame sets isLogin.
        Assert.Contains((1, ""), AndroidActivity.Received);
        Assert.True(sdk.isLogin);
    }

    [Fact]
    public void AdsStartLoadingAndShowOnlyALoadedAd()
    {
        Launch();
        // Filtering on type > 1 drops the login request; at start the rewarded load (14) goes out
        // before the interstitial load (13).
        Assert.Equal(new[] { (14, ""), (13, "") }, AndroidActivity.Received.Where(r => r.type > 1));
        ExampleAds ads = ExampleAds.GetInstance();
        AndroidActivity.Received.Clear();
        ads.Showinter();
        Host.Frame();
        ads.Showinter();
        ads.ShowReward();
        ads.ShowSplash();
        // The first Showinter shows (3). After a frame the second Showinter asks for a load (13),
        // because the shown ad was used up.
        Assert.Equal(new[] { (3, ""), (13, ""), (5, ""), (11, "") }, AndroidActivity.Received);
        Send("{\"type\":22,\"msg\":\"\"}");
        // A type 22 message makes the ads ask for a new rewarded video (14).
        Assert.Equal((14, ""), Last);

        // A second ExampleAds goes at its start, without taking the callbacks or loading.
        Host.Run(2 / 60f);
        AndroidActivity.Received.Clear();
        var second = Make<ExampleAds>("ExampleAds");
        Host.Frame();
        // The implicit bool of a Unity object is false once it is destroyed, so the second
        // ExampleAds has removed itself.
        Assert.False(second);
        Assert.Empty(AndroidActivity.Received);
    }

    [Fact]
    public void WithoutTheirSceneObjectsTheBridgeAndTheAdsAreMadeAndWork()
    {
        // GetInstance creates the bridge and the ads when the scene has none, and the first frame
        // starts both loads.
        ExampleAds ads = ExampleAds.GetInstance();
        Assert.Equal("MarReceive", MarReceive.GetInstance().name);
        Host.Frame();
        Assert.Equal(new[] { (14, ""), (13, "") }, AndroidActivity.Received);
        Host.Frame();
        ads.Showinter();
        Assert.Equal((3, ""), Last);
    }

    [Fact]
    public void RewardedVideoGivesTheHudItsRewardOnlyOnTheRewardCode()
    {
        GameHuds hud = Hud();
        var moves = game.dataBase.looseConditions;
        int before = (int)moves["moves"];
        Send("{\"type\":27,\"msg\":\"\"}");
        Send("{\"type\":22,\"msg\":\"\"}");
        // Neither type 27 nor type 22 gives moves; only the reward code does.
        Assert.Equal(before, (int)moves["moves"]);
        hud.ShowAd();
        Assert.Equal((5, ""), Last);
        Host.Frame();
        // The reward lands on the frame after ShowAd and adds 5 moves.
        Assert.Equal(before + 5, (int)moves["moves"]);
        AndroidActivity.Received.Clear();
        hud.ShowAd();
        // With no rewarded video loaded, a second ShowAd only asks for a load (14).
        Assert.Equal(new[] { (14, "") }, AndroidActivity.Received);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
    }

    [Fact]
    public void EveryThirdLevelWinShowsAnInterstitialAndTheHudShowsTheBanner()
    {
        GameHuds hud = Hud();
        AndroidActivity.Received.Clear();
        hud.onWin();
        hud.onWin();
        Assert.DoesNotContain((3, ""), AndroidActivity.Received);
        hud.onWin();
        Assert.Equal(new[] { (3, "") }, AndroidActivity.Received.Where(r => r.type == 3));
        // The third win sends one show request (3) and resets Loadinter to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Loadinter"));
        hud.ShowBanner();
        Assert.Equal((4, ""), Last);
    }

    [Fact]
    public void GiftCodeIsSentTrimmedAndTheRefusalShowsTheFailureTextThenClears()
    {
        Launch();
        gifts.InputField.text = "  ABC \n";
        // The text component shows asterisks, so the sent code comes from InputField.text, trimmed
        // of spaces and the newline.
        gifts.InputField.textComponent.text = "******";
        gifts.btnGetGift.onClick.Invoke();
        // reqeustGiftExchange trims its code too.
        exchange.reqeustGiftExchange(" XYZ ");
        Assert.Equal(new[] { (6, "ABC"), (6, "XYZ") }, AndroidActivity.Received.Skip(AndroidActivity.Received.Count - 2));
        Host.Frame();
        Assert.Equal("道具兑换失败", gifts.textmsg.text);
        Assert.Equal(0, rewards);
        Host.Run(2.1f);
        // About 2 s after the refusal the message goes back to a single space.
        Assert.Equal(" ", gifts.textmsg.text);
    }

    [Fact]
    public void AcceptedGiftCodeGrantsTheRewardOncePerUnitAndShowsTheSuccessText()
    {
        Launch();
        Send("{\"type\":32,\"msg\":\"{\\\"propNumber\\\":3,\\\"propType\\\":\\\"coins\\\",\\\"msg\\\":\\\"success\\\"}\"}");
        // propNumber 3 with the matching propType calls the reward three times.
        Assert.Equal(3, rewards);
        Assert.Equal("道具兑换成功", gifts.textmsg.text);
        Host.Run(2.1f);
        Assert.Equal(" ", gifts.textmsg.text);
    }

    [Fact]
    public void ShopSellPaysInFenAndOnlyAPaidAnswerDeliversAndConfirmsOnceWhileAnUnknownItemSendsNothing()
    {
        Launch();
        int sent = AndroidActivity.Received.Count;
        shop.loadingScreen.SetActive(false);
        shop.setItem("coins_9");
        // An unknown product sends no request and leaves the loading screen hidden.
        shop.sell();
        Assert.Equal((sent, false), (AndroidActivity.Received.Count, shop.loadingScreen.activeSelf));
        shop.setItem("bundle_1");
        shop.setCant(50);
        shop.sell();
        Assert.True(shop.loadingScreen.activeSelf);
        // Price is a whole number of fen.
        Assert.Equal((2, "{\"Price\":1000,\"ProductId\":\"bundle_1\",\"ProductName\":\"Name bundle_1\",\"ProductDesc\":\"Desc bundle_1\"}"), Last);
        // The activity's answer arrives on the next frame; without a paid answer it hides the
        // loading screen and delivers nothing.
        Host.Frame();
        Assert.False(shop.loadingScreen.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("BlockPowerUp"));

        // With a paid answer, the 50 coins and the BlockPowerUp item are delivered, and the order
        // "order2" is confirmed exactly once.
        AndroidActivity.PayAnswer = 1;
        shop.sell();
        Host.Run(1f);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("BlockPowerUp"));
        Assert.False(shop.loadingScreen.activeSelf);
        Assert.Equal(new[] { (7, "order2") }, AndroidActivity.Received.Where(r => r.type == 7));
    }

    [Fact]
    public void RoutingIgnoresUnknownCodesAcceptsANumericStringTypeAndRefusesAQuotedPropNumber()
    {
        Launch();
        int sent = AndroidActivity.Received.Count;
        Send("{\"type\":29,\"msg\":\"\"}");
        // A type given as the string "3" is routed like the number 3.
        Send("{\"type\":\"3\",\"msg\":\"\"}");
        Assert.False(sdk.isLogin);
        // A quoted propNumber makes Send throw InvalidCastException, so nothing is granted and
        // nothing is sent.
        Assert.Throws<InvalidCastException>(() =>
            Send("{\"type\":32,\"msg\":\"{\\\"propNumber\\\":\\\"2\\\",\\\"propType\\\":\\\"coins\\\",\\\"msg\\\":\\\"success\\\"}\"}"));
        Assert.Equal(0, rewards);
        Assert.Equal(sent, AndroidActivity.Received.Count);
    }
}
