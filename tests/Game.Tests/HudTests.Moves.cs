/*
 * Covers buying extra moves when a lose condition runs out, and opening and closing the shop.
 * Tests set the moves entry of the level's lose conditions, the saved coins and the saved continue
 * count. They then call the request and pay methods and read back the price label, the saved coins
 * and the moves entry.
 */
using UnityEngine;
using Xunit;

public partial class HudTests
{
    int Moves => (int)Gc.dataBase.looseConditions["moves"];

    [Fact]
    public void ExtraMovesPriceRisesEachRequestAndPayingTakesItForFiveMoves()
    {
        PlayerPrefs.SetInt("ContinuesByLevel", 1);
        PlayerPrefs.SetInt("coins", 100);
        Build(3, 3);
        Gc.dataBase.looseConditions["moves"] = 0;
        // The price starts at 24 and rises by 12 on every request, cancelled or not: 24, then 36,
        // 48 and 60.
        Hud.requestExtraMoves();
        Assert.True(On(Hud.moreMovesWindow));
        Assert.Equal(("24", "100"), (Hud.newMovesCost.text, Hud.actualCoinsLabel.text));
        Hud.cancelExtraMoves();
        Assert.True(!On(Hud.moreMovesWindow) && Logged("TowerControll.cancelExtraMoves") == 1);
        Hud.requestExtraMoves();
        // Paying 36 out of 100 leaves 64 and raises moves from 0 to 5.
        Hud.addExtraMoves();
        Assert.Equal(("36", 64, 5), (Hud.newMovesCost.text, PlayerPrefs.GetInt("coins"), Moves));
        Assert.False(On(Hud.moreMovesWindow));
        Hud.requestExtraMoves();
        Hud.addExtraMoves();
        Assert.Equal((16, 10), (PlayerPrefs.GetInt("coins"), Moves));
        Hud.requestExtraMoves();
        // At 60 the 16 coins are not enough, so coins and moves stay as they are and the shop
        // opens over the moves window.
        Hud.addExtraMoves();
        Assert.Equal(("60", 16, 10), (Hud.newMovesCost.text, PlayerPrefs.GetInt("coins"), Moves));
        Assert.True(On(Hud.shopWindow) && On(Hud.moreMovesWindow));
        Assert.Equal(2, PlayerPrefs.GetInt("ContinuesByLevel"));
    }

    [Fact]
    public void FirstTimeContinueIsFree()
    {
        Build(1, 1);
        Gc.dataBase.looseConditions["moves"] = 0;
        Hud.requestExtraMoves();
        Hud.addExtraMoves();
        // With no continue saved the first continue costs 0, and the unset coins stay at 0.
        Assert.Equal(("0", 0, 5), (Hud.newMovesCost.text, PlayerPrefs.GetInt("coins"), Moves));
    }

    [Theory]
    [InlineData("moves", "No more moves!", "Add five moves", true)]
    [InlineData("bbombs", "The bomb went off!", "Add five moves", true)]
    [InlineData("pool8s", "The 8 balls ran out!", "One more chance for the 8 balls", false)]
    [InlineData("voodieBallons", "The balloons ran out!", "One more chance for the balloons", false)]
    [InlineData("", "The tower was invaded!", "Push the invaders back", true)]
    public void ExtraMovesMessageTellsWhichConditionRanOut(string ranOut, string message, string offer, bool five)
    {
        Build();
        // The condition that ran out is set to 0 and the others to -1. In the last row no key
        // matches, so with winChars at 10 the invaded message is shown.
        foreach (var k in new[] { "moves", "bbombs", "pool8s", "voodieBallons" }) Gc.dataBase.looseConditions[k] = k == ranOut ? 0 : -1;
        Gc.winChars = 10;
        Hud.requestExtraMoves();
        Assert.Equal((message, offer, five, !five), (Hud.noMoreMovesLabel.text, Hud.addFiveMovesLabel.text, On(Hud.plusFive), On(Hud.plusChance)));
        Hud.addExtraMoves();
        // Only a moves entry that was at 0 gets 5; a -1 entry stays -1 even in rows that offer
        // five moves.
        Assert.Equal(ranOut == "moves" ? 5 : -1, Moves);
    }

    [Fact]
    public void VideoContinueGivesFiveMovesWithoutCoinsOrARaisedPrice()
    {
        PlayerPrefs.SetInt("allowDataCollection", 1);
        PlayerPrefs.SetInt("ContinuesByLevel", 1);
        PlayerPrefs.SetInt("coins", 30);
        Build(5, 5);
        Host.Run(0.2f);
        Gc.dataBase.looseConditions["moves"] = 0;
        Hud.requestExtraMoves();
        Assert.True(On(Hud.addMovesByVideoPanel));
        Hud.ShowAd();
        Host.Run(0.2f);
        // The video gives 5 moves without coins and leaves the price at 12, which the next request
        // raises to 24.
        Assert.Equal((30, 5, "12"), (PlayerPrefs.GetInt("coins"), Moves, Hud.newMovesCost.text));
        Assert.True(!On(Hud.moreMovesWindow) && !On(Hud.addMovesByVideoPanel) && Logged("GA_extraMoves 12") == 1);
        Hud.requestExtraMoves();
        Assert.Equal("24", Hud.newMovesCost.text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShopOpensTheFlashSaleOrTheShopWithItsPromos(bool sale)
    {
        PlayerPrefs.SetInt("promo2", 1);
        Build(setup: () => Gc.validFlashSale = sale);
        Hud.requestShop();
        Host.Run(0.5f);
        var promos = Hud.shopWindow.GetComponent<SetPromos>().promos;
        Assert.Equal((true, sale, !sale), (On(Hud.shopWindow), On(Hud.flashSale), !Hud.shopWindow.GetComponent<WindowAnimation>().IsClosed));
        // promo2 saved as 1 turns on only the second promo.
        if (!sale) Assert.Equal((false, true, false), (promos[0].activeSelf, promos[1].activeSelf, promos[2].activeSelf));
    }

    [Fact]
    public void ClosingTheShopRefreshesTheCoinLabels()
    {
        Build();
        Hud.requestShop();
        PlayerPrefs.SetInt("coins", 500);
        Hud.hideShopDelayed();
        // The labels refresh only after about a second: still unchanged at 0.9 s, showing the new
        // 500 at 1.1 s.
        Host.Run(0.9f);
        Assert.Equal("", Hud.actualCoinsLabel.text);
        Host.Run(0.2f);
        Assert.Equal(("500", "500", "500", 500), (Hud.actualCoinsLabel.text, Hud.actualCoinsPULabel.text, Hud.actualBoosterCoinsLabel.text, Gc.actualCoins));
        Assert.Equal(1, Logged("TowerControll.loadInitialBuyPowerUps"));
    }
}
