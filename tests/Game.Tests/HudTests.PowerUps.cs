/*
 * Covers power-up buttons: selecting and deselecting a stocked one, and opening the buy window
 * when stock is out or play has not started. It also covers buying one or three, the description
 * texts and prices for each id, and which special power-ups reach the camera. Saved stock and
 * coins go into PlayerPrefs before Build reads them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public partial class HudTests
{
    [Fact]
    public void PowerUpTapSelectsItAndASecondTapDeselectsIt()
    {
        PlayerPrefs.SetInt("BlockPowerUp", 2);
        Build();
        Hud.tigerControl.tigerMask.transform.position = new Vector3(5, 6, 0);
        // The test wires onBlockPU to the button itself, then clicks through onClick.
        Hud.blockPUButton.onClick.AddListener(Hud.onBlockPU);
        Hud.blockPUButton.onClick.Invoke();
        Host.Run(0.6f);
        Assert.True(Gc.executeBlockPU && Hud.blockPUButton.GetComponent<Outline>().enabled && On(Hud.blockPUSeection));
        // The description window moves to the tiger mask's position.
        Assert.Equal((new Vector3(5, 6, 0), "Hair dryer", 1), (Hud.powerUpDescriptionWindow.position, Hud.puTitle2.text, Logged("PlayClipAtPoint: selectPowerUp")));
        Hud.blockPUButton.onClick.Invoke();
        Host.Run(0.4f);
        Assert.False(Gc.executeBlockPU || Hud.blockPUButton.GetComponent<Outline>().enabled || On(Hud.blockPUSeection));
        // A second tap clears the selection and sends the window back to its escape position,
        // without opening the buy window.
        Assert.Equal(Hud.powerUpDescriptionWindowEscapePosition.position, Hud.powerUpDescriptionWindow.position);
        Assert.False(On(Hud.morePUPWindow));
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 2)]
    public void PowerUpWithoutStockOrBeforeTheStartOpensTheBuyWindow(bool started, int stock)
    {
        PlayerPrefs.SetInt("RowPowerUp", stock);
        PlayerPrefs.SetInt("coins", 30);
        Build(started: started);
        Hud.onRowPU();
        Assert.True(On(Hud.morePUPWindow) && !Gc.executeRowPU);
        // Id 2 is the row power-up: one costs 50 and three cost 110, and the saved 30 coins are
        // shown.
        Assert.Equal((2, "50", "110", "30", "Buy 3"), (Hud.idPUPBuy, Hud.newPUCostOne.text, Hud.newPUCost.text, Hud.actualCoinsPULabel.text, Hud.buyLabel.text));
    }

    [Fact]
    public void BuyingPowerUpsTakesTheirPriceOrOpensTheShopWhenShort()
    {
        PlayerPrefs.SetInt("coins", 150);
        Build();
        Hud.onColPU();
        // 150 minus 50 leaves 100 and one in stock, so the next tap selects the power-up instead
        // of opening the buy window.
        Hud.addExtraPUPOne();
        Assert.Equal((100, 1, 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("ColPowerUp"), Gc.colPUCounter));
        Assert.False(On(Hud.morePUPWindow));
        Hud.onColPU();
        Assert.True(Gc.executeColPU && !On(Hud.morePUPWindow));
        Hud.onColPU();
        // Three cost 110 but only 100 is left, so nothing is taken and the shop opens; with 120
        // the retry leaves 10 and a stock of 4.
        Hud.addExtraPUP();
        Assert.Equal((100, 1), (PlayerPrefs.GetInt("coins"), Gc.colPUCounter));
        Assert.True(On(Hud.shopWindow));
        PlayerPrefs.SetInt("coins", 120);
        Hud.addExtraPUP();
        Assert.Equal((10, 4, 4), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("ColPowerUp"), Gc.colPUCounter));
        Assert.Equal(1, Logged("GA_extraPowerUp 110 HAMMER_X3"));
    }

    [Theory]
    [InlineData(1, "Hair dryer", "Removes one block", 40, 100)]
    [InlineData(2, "Plane", "Clears a row", 50, 110)]
    [InlineData(3, "Hammer", "Clears a column", 50, 110)]
    [InlineData(4, "TNT", "Blows up an area", 60, 130)]
    [InlineData(5, "Megaphone", "Removes every block of one colour", 60, 130)]
    [InlineData(0, "puTitle2", "", 0, 0)]
    public void DescriptionWindowShowsTheTextsAndPricesOfEachPowerUp(int id, string title, string text, int one, int three)
    {
        // Id 0 matches no power-up: the title keeps the test's marker text, the descriptions are
        // empty and both prices read 0.
        Build();
        Hud.puTitle2.text = "puTitle2";
        Hud.showPowerUpDescriptionWindow(null, id);
        Assert.Equal((title, text, text, one + "", three + ""), (Hud.puTitle2.text, Hud.puDescription2.text, Hud.puDescription.text, Hud.newPUCostOne.text, Hud.newPUCost.text));
    }

    [Fact]
    public void SpecialPowerUpsReachTheCameraOnlyWhileTheGameRuns()
    {
        string[] names = { "Freeze", "Reverse", "Push", "Slow", "Swap", "Chain" };
        Build(6, 6, started: false);
        void All() { Hud.onFreeze(); Hud.onReverse(); Hud.onPush(); Hud.onSlow(); Hud.onSwap(); Hud.onChain(); }
        All();
        // Before play starts only push gets through, and only on level 6; with the level set to 5
        // it is blocked too.
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, names.Select(n => Logged("CameraControll.on" + n)));
        Gc.level = 5;
        All();
        Assert.Equal(1, Logged("CameraControll.onPush"));
        Gc.gameStarted = true;
        All();
        Hud.onSkip();
        // Once play runs, every power-up reaches the camera one more time.
        Assert.Equal(new[] { 1, 1, 2, 1, 1, 1 }, names.Select(n => Logged("CameraControll.on" + n)));
        Assert.Equal((1, 7), (Logged("CameraControll.onSkip"), Logged("GameTutorial.tutorialCleanPowerUp")));
    }
}
