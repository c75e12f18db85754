/*
 * Builds a level scene the way the game holds it and checks the HUD's start-up state and its
 * pause, menu, repeat and sound controls. Build writes the saved level values and creates the
 * launch objects, the game controller, the camera controller and the HUD, filling their fields
 * with child objects. It then hides the panels listed in Hidden, sets the star scales to zero and
 * runs one frame. The other partial files share Build, and Hud and Gc keep the built HUD and
 * controller for the asserts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's HUD (jobs 10-18) in a level scene built as the scene holds it.</summary>
public partial class HudTests : SceneTest
{
    GameHuds Hud;
    GameControll Gc;

    // Components the scene puts on an object beside the one its field names.
    static readonly Dictionary<string, Type[]> Extra = new()
    {
        ["pauseWindow"] = new[] { typeof(InGameWindow) }, ["moreMovesWindow"] = new[] { typeof(InGameWindow) },
        ["morePUPWindow"] = new[] { typeof(InGameWindow) }, ["flashSale"] = new[] { typeof(WindowAnimation) },
        ["shopWindow"] = new[] { typeof(WindowAnimation), typeof(SetPromos) }, ["textTap"] = new[] { typeof(Text) },
        ["starFX"] = new[] { typeof(PickupStarAnimation), typeof(CurveAnimation) }, ["skipButton"] = new[] { typeof(Button) },
        ["mainContionManager"] = new[] { typeof(HintsManager) }, ["initialContionManager"] = new[] { typeof(HintsManager) },
        ["staminaDepleated"] = new[] { typeof(ImageAlphaTween) }, ["staminaDrain"] = new[] { typeof(ImageAlphaTween) },
        ["healthDrain"] = new[] { typeof(ImageAlphaTween) }, ["crownInstance"] = new[] { typeof(CrownControll) },
        ["winBox"] = new[] { typeof(WinBox) },
    };

    /// <summary>
    /// HUD children switched off before the first frame, so these windows and panels start closed.
    /// </summary>
    const string Hidden = "pauseWindow moreMovesWindow morePUPWindow shopWindow flashSale starFX _replayWindowAnimation starsBG " +
        "fbOptions claimOptions claimDoubleOptions rewardResultHint rewardHintHud rewardHintWindow EndlessRewardImg skipButton " +
        "infinitePowerUps addMovesFreeButton";

    /// <summary>
    /// The launch objects (MarReceive, ExampleAds, VideoAdButton), GameControll with its controllers and the HUD with
    /// an object per field; level and maxLevel come from the saved values GameControll reads. Runs the first frame.
    /// </summary>
    GameHuds Build(int level = 1, int maxLevel = 1, bool started = true, Action setup = null)
    {
        PlayerPrefs.SetInt("levelPlayed", level);
        // Saving level maxLevel-1 raises the max level to maxLevel; a max of 1 needs no save.
        if (maxLevel > 1) SqlQuery.saveLevel(maxLevel - 1, 3);
        Make<MarReceive>("Receiver", new GameObject("Launch").transform);
        new GameObject("ExampleAds").AddComponent<ExampleAds>();
        new GameObject("VideoAdButton").AddComponent<VideoAd>();
        Gc = Make<GameControll>("GameControll");
        Gc.cameraControll = Make<CameraControll>("cameraControll", Gc.transform);
        Gc.cameraControll.gameHuds = Hud = Make<GameHuds>("GameHuds");
        Fill(Gc, 3, Extra); Fill(Gc.cameraControll, 1, Extra); Fill(Hud, 4, Extra);
        // The private star switcher is put under its own panel so tests can check that panel's
        // activity.
        StarsSwitch.transform.SetParent(new GameObject("starsPanel").transform);
        foreach (var n in Hidden.Split(' ')) Hud.transform.Find(n).gameObject.SetActive(false);
        foreach (var s in new[] { Hud.star1Anim, Hud.star2Anim, Hud.star3Anim }) s.transform.localScale = Vector3.zero;
        // Setup runs before the first frame so start-up code reads the values it sets.
        setup?.Invoke();
        Host.Frame();
        // gameStarted is set after the frame, so the test's value replaces whatever start-up left
        // there.
        Gc.gameStarted = started;
        return Hud;
    }

    Component StarsSwitch => (Component)typeof(GameHuds).GetField("spriteSwitchStars", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Hud);
    /// <summary>
    /// Counts every log line that contains the text, so a shorter name also matches lines for
    /// longer names that contain it.
    /// </summary>
    static int Logged(string s) => Host.Logs.Count(l => l.Contains(s));
    static bool On(Component c) => c.gameObject.activeSelf;

    [Fact]
    public void StartShowsEnglishTextsFreeFirstContinueAndSoundMarks()
    {
        // SoundOff saved as 1 shows the sound cross and turns the toggle off, while music stays
        // unmarked.
        PlayerPrefs.SetInt("SoundOff", 1);
        Build();
        Assert.Equal(("Pause", "Level 1", "Moves", "Free"), (Hud.titleText.text, Hud.statusText.text, Hud.movesText.text, Hud.addMovesFreeText.text));
        Assert.True(On(Hud.mainCharImageTextENG) && !On(Hud.mainCharImageText));
        Assert.True(On(Hud.addMovesFreeButton) && !On(Hud.addMovesButton) && !On(Hud.addMovesCloseButton));
        Assert.Equal("0", Hud.newMovesCost.text);
        Assert.True(On(Hud.xSound) && !On(Hud.xMusic) && !Hud.soundButton.isOn);
    }

    [Fact]
    public void StartShowsSpanishTextsWhenTheSystemLanguageIsSpanish()
    {
        var culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
        // The culture is restored in finally so later tests see the original language.
        try { Build(2, 2); } finally { CultureInfo.CurrentUICulture = culture; }
        Assert.Equal(("Pausa", "Nivel 2", "Continuar"), (Hud.titleText.text, Hud.statusText.text, Hud.next.text));
        Assert.True(On(Hud.mainCharImageText) && !On(Hud.mainCharImageTextENG));
    }

    [Theory]
    [InlineData(0, 20, "0", true)]
    [InlineData(0, 21, "24", false)]
    [InlineData(3, 1, "0", true)]
    [InlineData(3, 5, "24", false)]
    public void StartPicksTheFirstTimePriceTableOnlyForNewPlayers(int continues, int maxLevel, string price, bool free)
    {
        PlayerPrefs.SetInt("ContinuesByLevel", continues);
        Build(1, maxLevel);
        Assert.Equal((price, price, free), (Hud.newMovesCost.text, Hud.firstMovesCost.text, On(Hud.addMovesFreeButton)));
    }

    [Theory]
    [InlineData(true, 5, 5, 0, true, true, true)]
    [InlineData(false, 5, 5, 0, true, true, false)]
    [InlineData(true, 4, 4, 0, true, true, false)]
    [InlineData(true, 5, 5, 0, false, true, false)]
    [InlineData(true, 5, 5, 4, true, true, false)]
    [InlineData(true, 5, 5, 0, true, false, false)]
    [InlineData(true, 6, 5, 4, true, false, true)]
    public void StartOffersTheVideoContinueByItsRules(bool allow, int maxLevel, int level, int lives, bool online, bool valid, bool shown)
    {
        PlayerPrefs.SetInt("allowDataCollection", allow ? 1 : 0);
        PlayerPrefs.SetInt("Lifes", lives);
        PlayerPrefs.SetInt("ContinuesByLevel", 1);
        if (!online) Application.Reachability = NetworkReachability.NotReachable;
        Build(level, maxLevel, setup: () => Gc.validExtraMove = valid);
        Assert.Equal((shown, !shown), (On(Hud.addMovesByVideoPanel), On(Hud.addMovesButton)));
    }

    [Fact]
    public void PauseContinueAndHomeGoThroughThePauseWindowAndTheCamera()
    {
        Build(started: false);
        Hud.onPause();
        // Pause does nothing before play starts.
        Assert.False(On(Hud.pauseWindow));
        Gc.gameStarted = true;
        Hud.onPause();
        Assert.True(On(Hud.pauseWindow) && Hud.paused && Logged("CameraControll.onPause") == 1);
        // The initial goals panel moves into the pause window at half scale.
        Assert.Equal((Hud.pauseWindow, new Vector3(0.5f, 0.5f, 0.5f)), (Hud.initialContionManager.parent, Hud.initialContionManager.localScale));
        Hud.onContinue();
        Assert.False(On(Hud.pauseWindow) || Hud.paused);
        Gc.stop = true;
        // With play stopped, continue quits through the camera instead.
        Hud.onContinue();
        Assert.Equal(1, Logged("CameraControll.onQuit"));
    }

    [Fact]
    public void FloatMenuOpensAtThePauseButtonAndClosesAgain()
    {
        Build();
        Hud.pauseButton.transform.position = new Vector3(3, 4, 0);
        Host.Run(1.1f);
        // After 1.1 s the float menu sits collapsed at the pause button's position.
        Assert.Equal((Vector3.zero, new Vector3(3, 4, 0)), (Hud.floatMenu.transform.localScale, Hud.floatMenu.transform.position));
        Hud.onOpenFloatMenu();
        Host.Run(0.5f);
        Assert.True(On(Hud.floatMenu) && Hud.floatMenu.transform.localScale == Vector3.one && Logged("PlayClipAtPoint: openWindow") == 1);
        Hud.onCloseFloatMenu();
        Host.Run(0.5f);
        Assert.False(On(Hud.floatMenu));
    }

    [Theory]
    [InlineData(7, 7, 1, true)]
    [InlineData(6, 6, 1, false)]
    [InlineData(7, 7, 0, false)]
    [InlineData(10000, 7, 1, false)]
    public void RepeatOpensTheReplayWindowPastLevelSixWithLivesElseRestarts(int level, int maxLevel, int lives, bool window)
    {
        PlayerPrefs.SetInt("Lifes", lives);
        PlayerPrefs.SetInt("coins", 70);
        Build(level, maxLevel);
        Hud.onRepeat();
        Host.Run(0.5f);
        Assert.Equal((window, !window), (On(Hud._replayWindowAnimation), Logged("CameraControll.onRepeat") == 1));
        if (window)
            Assert.Equal(("70", "Boosters", "Play", level), (Hud.actualBoosterCoinsLabel.text, Hud.boostersReplayTxt.text, Hud.playReplayTxt.text, PlayerPrefs.GetInt("levelPlayed")));
    }

    [Fact]
    public void SoundAndMusicSwitchesFlipTheSavedSettingsAndTheirMarks()
    {
        Build();
        Hud.onSoundFloatMenu();
        Assert.True(PlayerPrefs.GetInt("SoundOff") == 1 && On(Hud.xSound) && !Gc.gameSound);
        Hud.onSoundFloatMenu();
        Assert.True(PlayerPrefs.GetInt("SoundOff") == 0 && !On(Hud.xSound) && Gc.gameSound);
        Hud.onMusicFloatMenu();
        Assert.True(PlayerPrefs.GetInt("MusicOff") == 1 && On(Hud.xMusic));
        Hud.onMusicFloatMenu();
        Assert.True(PlayerPrefs.GetInt("MusicOff") == 0 && !On(Hud.xMusic));
        // onSound reads the toggle, so an off toggle saves SoundOff as 1.
        Hud.soundButton.isOn = false;
        Hud.onSound();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
    }
}
