/*
 * Covers how the HUD ends a level and its side panels: wins, losses, share waits, endless rewards,
 * power-up layouts, the achievement popup, the star effect, infinite power-ups, sparks and goal
 * mapping. Each test calls Build from the main partial, calls HUD methods directly and advances
 * the host clock with Host.Run to reach timed steps. Results are read through On, label texts and
 * Logged. Timed steps are checked at two points, one before and one after the moment they must
 * happen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public partial class HudTests
{
    /// <summary>
    /// Build sets the stars to scale zero, so x shows whether a star's animation reached it.
    /// </summary>
    float Scale(Animator star) => star.transform.localScale.x;

    [Fact]
    public void FirstWinPlaysTheCelebrationThenSavesTheLevelAndShowsTheStarsWon()
    {
        Build(3, 3);
        Gc.stars = 2;
        Hud.onWin();
        Assert.Equal("Victory!", Hud.titleText.text);
        Assert.True(On(Hud.unpauseButon) && !On(Hud.repeatButon) && !On(Hud.exitButon) && !On(Hud.closeButon) && !On(Hud.fbOptions));
        Assert.Equal((1, 1, 1), (Logged("WinBox.winSecuence"), Logged("GameTutorial.masckTower"), Logged("CatCelebrationGift.catIn")));
        // At 5.9 s the celebration is still running, so nothing is saved and the window is closed;
        // by 8.4 s the max level has moved from 3 to 4.
        Host.Run(5.9f);
        Assert.Equal((3, false), (SqlQuery.getMaxLevel(), On(Hud.pauseWindow)));
        Host.Run(2.5f);
        Assert.Equal((4, true, true), (SqlQuery.getMaxLevel(), On(Hud.pauseWindow), On(Hud.starsBG)));
        // Two stars earned puts stars one and two at full scale and leaves the third at zero.
        Assert.Equal((1f, 1f, 0f), (Scale(Hud.star1Anim), Scale(Hud.star2Anim), Scale(Hud.star3Anim)));
        Assert.Equal(1, Logged("TigerControl.playStarSound 2"));
    }

    [Fact]
    public void ReplayedLevelWinSkipsTheCelebrationAndOpensTheWindowAtTwoSeconds()
    {
        Build(2, 4);
        Gc.stars = 3;
        Hud.onWin();
        // Level 2 is below the max level of 4, so this win is a replay: the window is still shut
        // at 1.9 s and open by 3.4 s.
        Host.Run(1.9f);
        Assert.False(On(Hud.pauseWindow));
        Host.Run(1.5f);
        Assert.True(On(Hud.pauseWindow));
        Assert.Equal((0, 0, 1), (Logged("WinBox.winSecuence"), Logged("GameTutorial.masckTower"), Logged("CatCelebrationGift.catOut")));
        Host.Run(1.5f);
        Assert.Equal(-1f, Scale(Hud.star3Anim));
    }

    [Fact]
    public void SkipTappedTwiceDuringTheCelebrationOpensTheWindowOnce()
    {
        Build(3, 3);
        Hud.onWin();
        Host.Run(1f);
        Hud.showTapToSkipEnding();
        Assert.Equal((true, "Tap to skip"), (Hud.skipButton.activeSelf, Hud.tapToSkipTxt.text));
        // The first tap leaves the skip button usable and the second disables it, so only one
        // window opening is queued.
        Hud.skipEnding();
        Assert.True(Hud.skipButton.GetComponent<Button>().interactable);
        Hud.skipEnding();
        Assert.False(Hud.skipButton.GetComponent<Button>().interactable);
        Host.Run(2.1f);
        Assert.True(On(Hud.pauseWindow));
        Host.Run(6f);
        // Another 6 s shows that the skipped celebration never saves or pauses a second time.
        Assert.Equal((1, 1), (Logged("CameraControll.saveData"), Logged("CameraControll.onPause")));
    }

    [Theory]
    [InlineData(10, TGame.mode.SLAVES, false, false)]
    [InlineData(10, TGame.mode.NORMAL, true, false)]
    [InlineData(9, TGame.mode.NORMAL, false, true)]
    public void WinButtonsFollowModeAndShareRules(int level, TGame.mode mode, bool share, bool next)
    {
        PlayerPrefs.SetInt("allowDataCollection", 1);
        Build(level, level);
        Gc.typeGameplay = mode;
        Hud.unpauseButon.gameObject.SetActive(false);
        Hud.onWin();
        Assert.Equal((share, next), (On(Hud.fbOptions), On(Hud.unpauseButon)));
        Assert.Equal(mode == TGame.mode.SLAVES ? 1 : 0, Logged("tutorialExplainNoNPC"));
    }

    [Fact]
    public void ShareHoldsContinueUntilTheShareIsDoneOrThreeSecondsPass()
    {
        Build(3, 3);
        Hud.onPause();
        Hud.onShare();
        // With shareFlag true, continue only sets waitingFB and leaves the window open; it closes
        // within 0.2 s.
        Hud.onContinue();
        Assert.True(Hud.waitingFB && On(Hud.pauseWindow) && Gc.shareFlag);
        Host.Run(0.2f);
        Assert.False(Hud.waitingFB || On(Hud.pauseWindow));
        Gc.shareFlag = false;
        Hud.onPause();
        Hud.onShare();
        // With the flag cleared after this second share and no continue called, the window is
        // still open at 2.8 s and closes on its own by 3.2 s.
        Gc.shareFlag = false;
        Host.Run(2.8f);
        Assert.True(On(Hud.pauseWindow));
        Host.Run(0.4f);
        Assert.False(Hud.waitingFB || On(Hud.pauseWindow));
    }

    [Fact]
    public void LossShowsDefeatWithRetryAndExitThenThePauseWindow()
    {
        Build(3, 3);
        Hud.onLoose();
        Assert.Equal("Defeat", Hud.titleText.text);
        Assert.True(!On(Hud.unpauseButon) && On(Hud.exitButon) && On(Hud.repeatButon) && !On(Hud.closeButon));
        Host.Run(0.6f);
        Assert.True(On(Hud.pauseWindow));
    }

    [Theory]
    [InlineData(12, 3, "tigerSounds10")]
    [InlineData(0, 0, "tigerSounds14")]
    [InlineData(36, 8, "tigerSounds5")]
    public void EndlessTallySavesTheCeilingOfSilverOverFiveAndShowsItAsGold(int silver, int gold, string line)
    {
        PlayerPrefs.SetInt("coins", 10);
        Build(10000, 3);
        Hud.disableMovesLabel();
        Hud.rewardCounter = silver;
        Hud.rewardResultGoldHintLabel.text = "0";
        Hud.updateRewardCounter();
        Assert.Equal((silver + "", silver + ""), (Hud.rewardHintHudLabel.text, Hud.rewardHintWindowLabel.text));
        Hud.onLoose();
        // The gold is saved as soon as the loss is shown, before the counting animation.
        Assert.Equal(10 + gold, PlayerPrefs.GetInt("coins"));
        // The wait is 1.7 s plus 0.12 s per silver coin; by then silver reads 0 and gold shows the
        // total.
        Host.Run(1.7f + silver * 0.12f);
        Assert.Equal(("0", gold + "", 1), (Hud.rewardResultSilverHintLabel.text, Hud.rewardResultGoldHintLabel.text, Logged(line)));
    }

    [Fact]
    public void EndlessLevelShowsItsRewardHudAndFixedPrice()
    {
        Build(10000, 3);
        // Level 10000 is the level every endless test builds, and disableMovesLabel is called
        // first, as in the tally test.
        Hud.disableMovesLabel();
        Assert.True(On(Hud.EndlessRewardImg) && On(Hud.rewardHintHud) && On(Hud.infinite) && !On(Hud.timeText));
        Assert.Equal(("24", "Collect as many coins as you can", "Coins"), (Hud.newMovesCost.text, Hud.objectivesLabel.text, Hud.rewardHintHudTitle.text));
        Assert.False(StarsSwitch.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void EndlessRewardDoublesByVideo()
    {
        Build(10000, 3);
        Host.Run(0.2f);
        Hud.rewardCounter = 12;
        Hud.onLoose();
        Host.Run(3f);
        // 12 silver makes 3 gold, so with no coins saved the doubled claim leaves 6.
        Hud.getDoubleReward();
        Assert.True(On(Hud.claimOptions) && !On(Hud.claimDoubleOptions));
        Host.Run(1.5f);
        Assert.Equal((6, "6"), (PlayerPrefs.GetInt("coins"), Hud.rewardResultGoldHintLabel.text));
    }

    [Fact]
    public void LeavingAnEndlessRunMidwayShowsTheClaimButtonsAndASecondTapQuits()
    {
        Build(10000, 3);
        // On an endless level home does not quit at once: it stops play and offers the claim
        // buttons, and only the second home calls the camera's quit.
        Hud.onHome();
        Host.Run(1.3f);
        Assert.Equal((true, true, 0), (Gc.stop, On(Hud.claimDoubleOptions), Logged("CameraControll.onQuit")));
        Assert.True(Logged("TowerControll.looseSecuence") == 1 && Hud.messageText.text == "Claim your reward" && !On(Hud.repeatButon) && !On(Hud.exitButon));
        Hud.onHome();
        Assert.Equal(1, Logged("CameraControll.onQuit"));
    }

    [Fact]
    public void LayoutsMovePowerUpButtonsIntoTheirSlotsAndHidePushClosesTheGap()
    {
        Build();
        Hud.blockPUPositionH.position = new Vector3(1, 2, 0);
        Hud.PUWindowHpos.position = new Vector3(7, 0, 0);
        // Horizontal reparents the block button into its horizontal slot and lines the pause
        // button up with the window position's x of 7.
        Hud.goHorizontal();
        Assert.True(On(Hud.PUWindowH) && !On(Hud.PUWindowV) && Hud.blockPUButton.transform.parent == Hud.blockPUPositionH);
        Assert.Equal((new Vector3(1, 2, 0), 7f), (Hud.blockPUButton.transform.position, Hud.pauseButton.transform.position.x));
        Hud.goVertical();
        Assert.True(On(Hud.PUWindowV) && !On(Hud.PUWindowH) && Hud.colorPUButton.transform.parent == Hud.colorPUPositionV);
        var buttons = new[] { Hud.pushButton, Hud.slowButton, Hud.swapButton, Hud.chainButton };
        for (int i = 0; i < 4; i++) buttons[i].transform.position = new Vector3(i, 0, 0);
        // With the four buttons at x 0 to 3, hiding push moves slow, swap and chain one slot left,
        // to 0, 1 and 2.
        Hud.hidePush();
        Assert.Equal(new[] { 0f, 1f, 2f }, buttons.Skip(1).Select(b => b.transform.position.x));
        Assert.False(On(Hud.pushButton));
    }

    [Fact]
    public void ExtraLargeDeviceLayoutsUseTheirOwnPositionsAndSmallerWindows()
    {
        Build();
        Gc.extraLargeDevice = true;
        Hud.PUWindowHposEX.position = new Vector3(1, 0, 0);
        Hud.PUWindowVposEX.position = new Vector3(2, 0, 0);
        Hud.goHorizontal();
        // On an extra-large device the window takes its EX slot and scale 0.78; switching to
        // vertical puts the horizontal window back at scale 1.
        Assert.Equal((1f, 0.78f), (Hud.PUWindowH.position.x, Hud.PUWindowH.localScale.x));
        Hud.goVertical();
        Assert.Equal((2f, 0.78f, 0.78f, 1f), (Hud.PUWindowV.position.x, Hud.PUWindowV.localScale.x, Hud.powerUpDescriptionWindow.localScale.x, Hud.PUWindowH.localScale.x));
    }

    [Fact]
    public void AchievementWindowComesInWithItsTextsThenLeaves()
    {
        Build();
        Hud.achivementDescriptionWindowInPosition.position = new Vector3(0, 3, 0);
        Hud.achivementDescriptionWindowEscapePosition.position = new Vector3(0, 9, 0);
        // Id 3 picks the Saver texts. The window reaches its in position by 0.6 s with a sound and
        // is back at the escape position by 3.4 s.
        Hud.showAchivementDescriptionWindow(3);
        Assert.Equal(("Collect 1000 coins", "Saver"), (Hud.achivementDescriptionTxt.text, Hud.achivementTitleTxt.text));
        Host.Run(0.6f);
        Assert.Equal((new Vector3(0, 3, 0), 1), (Hud.achivementDescriptionWindow.position, Logged("achievementSound")));
        Host.Run(2.8f);
        Assert.Equal(new Vector3(0, 9, 0), Hud.achivementDescriptionWindow.position);
    }

    [Fact]
    public void StarEffectAimsEachFlightAndLightsTheSlidersReached()
    {
        Build();
        var curve = Hud.starFX.GetComponent<CurveAnimation>();
        var lit = Hud.starFX.GetComponent<PickupStarAnimation>().activatedStarMaterial;
        Hud.enableStarFX();
        // The first call only aims the flight at slider one. Each later call lights the slider
        // reached and aims at the next, but the third call lights sliders two and three and still
        // aims at two.
        Assert.True(On(Hud.starFX) && curve.finalPosGO == Hud.starSlider1.gameObject && Hud.starSlider1.material != lit);
        Host.Run(1f);
        Assert.False(On(Hud.starFX));
        Hud.enableStarFX();
        Assert.True(Hud.starSlider1.material == lit && curve.finalPosGO == Hud.starSlider2.gameObject);
        Hud.enableStarFX();
        Assert.True(Hud.starSlider2.material == lit && Hud.starSlider3.material == lit && curve.finalPosGO == Hud.starSlider2.gameObject);
    }

    [Fact]
    public void InfinitePowerUpsListTheLevelsOnesAndBoostersOnceThenMarkTheCounters()
    {
        Build(4, 4);
        Gc.infinitePlaneOnLevel = true;
        Gc.tutorialTNTOnLevel = 4;
        Gc.initialBooster2 = true;
        // Plane comes from the level flag, TNT because its tutorial level equals level 4, and the
        // third entry from initialBooster2, which the call clears so it is listed only once.
        Hud.showInfinitePUs();
        var p = GiftsManager.TypeOfPresent.Avion;
        Assert.Equal(new[] { p, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.CincoMovimientos }, Hud.infinitePowerUps.types);
        Assert.True(On(Hud.infinitePowerUps) && !Gc.initialBooster2);
        Host.Run(2.6f);
        Assert.False(On(Hud.infinitePowerUps));
        Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Gc.cameraControll.extraInfinitePowCounter);
    }

    [Fact]
    public void SparksFadeTheirImagesInThenOut()
    {
        Build();
        var images = new[] { Hud.staminaDepleated, Hud.staminaDrain, Hud.healthDrain };
        foreach (var i in images) i.color = new Color(1, 1, 1, 0);
        Hud.energyDepleatedSpark(); Hud.energyDrainSpark(); Hud.healthDrainSparks();
        Host.Run(0.2f);
        Assert.All(images, i => Assert.True(i.color.a > 0.9f));
        Host.Run(0.3f);
        Assert.All(images, i => Assert.Equal(0f, i.color.a));
    }

    [Fact]
    public void GoalsAreMappedIntoBothHintManagersAndCountDownOncePerDecrease()
    {
        Build(2, 2);
        Hud.setConditions();
        var broadcaster = Hud.mainContionManager.GetComponent<HintsManager>();
        broadcaster._id = 9;
        broadcaster._amount = 3;
        // One decrease of 3 on id 9 is sent from the main manager, yet both managers show 5 for
        // it, so the initial one counts down just once.
        broadcaster.decreaseHints();
        foreach (var m in new[] { Hud.mainContionManager, Hud.initialContionManager })
        {
            var h = m.GetComponent<HintsManager>().m_hintsArray;
            Assert.Equal((8, "12", 9, "5"), (h[0].m_id, h[0].m_amountText.text, h[1].m_id, h[1].m_amountText.text));
            Assert.True(h[0].gameObject.activeSelf && h[1].gameObject.activeSelf && !h[2].gameObject.activeSelf);
        }
        Assert.Equal(1, Logged("CameraControll.mapLooseConditions"));
    }
}
