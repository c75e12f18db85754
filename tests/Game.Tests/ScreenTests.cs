/*
 * Each test builds a small scene from bare components, wires by hand the fields a scene would
 * supply, and then moves the host clock with Host.Frame or Host.Run. It then checks player prefs,
 * loaded scenes, opened URLs, logs or component state. The helpers Splash, Privacy, Chooser, Game,
 * Album and Slot must finish their wiring before the first frame, because Start-time code reads
 * those fields. Timed tests usually call Host.Run twice around a coroutine's delay, once just
 * short of it and once just past it, which pins when the effect lands. The last tests check the
 * debug options, a timeline flip clip, the nested dictionary, the timestamp helper and a logger
 * that survives scene loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MartianTools;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 19-26 and 28-33: screens, menus, links, debug options and utilities.</summary>
public class ScreenTests : SceneTest
{
    static PrivoDorSplash Splash()
    {
        // The splash gets an AudioSource and two Image children so that every field it uses
        // exists; the privacy test later reads the background Image's alpha through
        // ZenlenixBackground.
        var splash = Make<PrivoDorSplash>("PrivoDorSplash");
        splash.gameObject.AddComponent<AudioSource>();
        splash.ZenlenixLogo = Make<Image>("Logo", splash.transform).transform;
        splash.ZenlenixBackground = Make<Image>("Background", splash.transform).transform;
        return splash;
    }

    // The privacy screen: its DataBase beside it, every label, the toggles wired to evaluateToggle.
    static PrivacityScript Privacy()
    {
        // PrivacityScript is added to the DataBase's own GameObject, so both components share one
        // object and one transform for the child labels.
        var p = Make<DataBase>("Privacy").gameObject.AddComponent<PrivacityScript>();
        // Reflection gives every public Text field a child Text named after that field, so every
        // label the script writes exists and a new label field needs no change here.
        foreach (var f in typeof(PrivacityScript).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(p, Make<Text>(f.Name, p.transform));
        p.playDisable = new GameObject("PlayDisabled");
        p.playEnable = Make<Button>("Play", p.transform);
        // Play starts non-interactable so the toggle tests can see evaluateToggle turn it on.
        p.playEnable.interactable = false;
        p.AceptPolitc = Make<Toggle>("Accept", p.transform);
        p.ageFifteen = Make<Toggle>("Age15", p.transform);
        p.ageSixteen = Make<Toggle>("Age16", p.transform);
        foreach (var t in new[] { p.AceptPolitc, p.ageFifteen, p.ageSixteen }) {
            t.isOn = false;
            // Setting isOn later in a test raises onValueChanged at once, so a test reaches
            // evaluateToggle without running a frame.
            t.onValueChanged.AddListener(_ => p.evaluateToggle());
        }
        return p;
    }

    [Fact]
    public void PrivacyScreenShowsItsLabelsAndPlayLoadsTheComicAfterTheSplashFadesBackIn()
    {
        var splash = Splash();
        splash.enabled = false; // its own start is over by the time the privacy screen opens
        var p = Privacy();
        // The UI culture is set before the first frame, so the labels are filled with the English
        // text asserted below.
        CultureInfo.CurrentUICulture = new CultureInfo("en");
        Host.Frame();
        Assert.Equal("Privacy", p.titleInfoTxt.text);
        Assert.Equal("Play", p.labelPlayButtonsTxt2.text);
        Assert.False(splash.ZenlenixLogo.gameObject.activeSelf);
        var background = splash.ZenlenixBackground.GetComponent<Image>();
        // The background alpha is 0 after 1.1 s, so the splash background has faded out behind the
        // privacy screen.
        Host.Run(1.1f);
        Assert.Equal(0f, background.color.a);

        p.playGame();
        // The comic load lands between 0.9 s and 1.1 s after playGame; by then the background is
        // opaque again, PolicyShown is saved and the privacy object is inactive.
        Host.Run(0.9f);
        Assert.Empty(SceneManager.Loaded);
        Host.Run(0.2f);
        Assert.Equal(new[] { "KB Comic" }, SceneManager.Loaded);
        Assert.Equal(1f, background.color.a);
        Assert.Equal(1, PlayerPrefs.GetInt("PolicyShown"));
        Assert.False(p.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true, false, true, 0)]   // 15 or under: play, no data collection
    [InlineData(false, true, true, 1)]   // 16 or over: play, data collection
    [InlineData(false, false, false, 0)] // no age: policy alone does not enable play
    public void PrivacyTogglesDecidePlayAndDataCollection(bool age15, bool age16, bool canPlay, int allow)
    {
        var p = Privacy();
        Host.Frame();
        p.ageFifteen.isOn = age15;
        p.ageSixteen.isOn = age16;
        // Accept is set last, so the final evaluateToggle call sees both age toggles already set.
        // allowDataCollection is read with a default of -1, so the expected 0 in the third case
        // shows the value was written even with no age chosen.
        p.AceptPolitc.isOn = true;
        Assert.Equal(canPlay, p.playEnable.interactable);
        Assert.Equal(!canPlay, p.playDisable.activeSelf);
        Assert.Equal(allow, PlayerPrefs.GetInt("allowDataCollection", -1));
    }

    [Theory]
    [InlineData(false, "KB Comic")]
    [InlineData(true, "IntroGame")]
    public void SplashLoadsTheComicOnTheFirstRunAndTheIntroLater(bool seen, string scene)
    {
        if (seen) {
            // Both flags are set as a finished first run would leave them.
            PlayerPrefs.SetInt("ComicPlayed", 1);
            PlayerPrefs.SetInt("PolicyShown", 1);
        }
        Splash();
        Host.Frame();
        Host.Run(3.4f); // 1.5 s of logo, then activation held for 2 s
        Assert.Empty(SceneManager.Loaded);
        // The scene load lands between 3.4 s and 3.6 s, whichever scene is chosen.
        Host.Run(0.2f);
        Assert.Equal(new[] { scene }, SceneManager.Loaded);
        Assert.Equal(1, PlayerPrefs.GetInt("ComicPlayed"));
        Assert.Equal(1, PlayerPrefs.GetInt("PolicyShown"));
        // After a first run the flag reads 1; on a later run it reads 0, which also holds if the
        // key is never written.
        Assert.Equal(seen ? 0 : 1, PlayerPrefs.GetInt("allowDataCollection"));
    }

    static WorldChooser Chooser()
    {
        var chooser = Make<WorldChooser>("Worlds");
        // The loading window is a separate object that starts inactive, so the test can see
        // btnWorld switch it on.
        chooser.loadingwin = Make<Loading>("LoadingWindow").gameObject;
        chooser.loadingwin.SetActive(false);
        return chooser;
    }

    [Fact]
    public void WorldButtonStartsAtTheWorldsFirstLevelThroughTheLoadingWindow()
    {
        var chooser = Chooser();
        Host.Frame();
        chooser.btnWorld(2);
        // World 2 stores 141 as levelPlayed and shows the loading window at once; within 0.1 s
        // build index 2 is the active scene.
        Assert.Equal(141, PlayerPrefs.GetInt("levelPlayed"));
        Assert.True(chooser.loadingwin.activeSelf);
        Host.Run(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // The chooser compares equal to null because Unity's equality operator treats a destroyed
        // object as null.
        Assert.True(chooser == null);
    }

    [Fact]
    public void LastLevelButtonReplaysTheLevelSavedLast()
    {
        SqlQuery.saveLevel(5, 3);
        // The later saveLevel call, for level 3, is the one btnWorldLastLvl replays, even though
        // level 5 is higher.
        SqlQuery.saveLevel(3, 1);
        var chooser = Chooser();
        Host.Frame();
        chooser.btnWorldLastLvl();
        Assert.Equal(3, PlayerPrefs.GetInt("levelPlayed"));
        Assert.Equal(2, PlayerPrefs.GetInt("goLevel"));
    }

    [Theory]
    [InlineData(0, 0, 0)] // no rank saved yet
    [InlineData(4, 0, 3)]
    [InlineData(7, 0, 5)] // the top ranks share the last medal
    [InlineData(2, 1, 5)] // the max-level flag wins over the rank
    public void DailyMedalFollowsTheSavedRank(int rank, int atMax, int medal)
    {
        PlayerPrefs.SetInt("DailyLevel", rank);
        PlayerPrefs.SetInt("atMaxDailyLevel", atMax);
        var m = Make<MedalController>("Medal");
        m.medalImage = m.gameObject.AddComponent<Image>();
        // Six sprites named medal0 to medal5 are loaded, so the chosen index can be read back from
        // sprite.name.
        m.medalsSprites = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("medal" + i)).ToArray();
        Host.Frame();
        Assert.Equal("medal" + medal, m.medalImage.sprite.name);
    }

    static GameControll Game()
    {
        // The achievements test calls Game() without keeping the result, so that test relies only
        // on these two objects being in the scene.
        var gc = Make<GameControll>("GameControll");
        gc.dataBase = Make<DataBase>("DataBase");
        return gc;
    }

    static AlbumCatItem Slot(AlbumController album, int index, int price, bool unlocked)
    {
        var s = Make<AlbumCatItem>("Cat" + index, album.transform);
        s.AlbumObject = album;
        s.index = index;
        s.Price = price;
        s.Available = true;
        s.Unlocked = unlocked;
        s.Crown = Make<Image>("Crown", s.transform).gameObject;
        s.IndicadorOne = Make<Image>("One", s.transform);
        s.IndicadorTwo = Make<Image>("Two", s.transform);
        s.NotificationObject = new GameObject("New");
        s.crownSprite = Resources.Load<Sprite>("crown");
        s.crownBW = Resources.Load<Sprite>("crownBW");
        album.CreatedCats.Add(s);
        return s;
    }

    static AlbumController Album()
    {
        var album = Make<AlbumController>("Album");
        album.SellWindow = new GameObject("Sell");
        album.ShopWindow = new GameObject("Shop");
        album.InfoWindow = new GameObject("Info");
        foreach (var w in new[] { album.SellWindow, album.ShopWindow, album.InfoWindow }) w.SetActive(false);
        return album;
    }

    [Fact]
    public void AlbumSlotsOpenTheBuyShopOrInfoWindow()
    {
        // With 100 coins, a price of 100 is affordable and opens the sell window with its index
        // and price, a price of 101 opens the shop, and an unlocked slot opens the info window and
        // clears its notification.
        PlayerPrefs.SetInt("coins", 100);
        var album = Album();
        var cheap = Slot(album, 3, 100, false);
        var dear = Slot(album, 4, 101, false);
        var owned = Slot(album, 5, 0, true);
        Host.Frame();
        cheap.ChangeSelectedCat();
        Assert.True(album.SellWindow.activeSelf);
        Assert.Equal((3, 100), (album.sellIndex, album.sellPrice));
        dear.CheckInfo();
        Assert.True(album.ShopWindow.activeSelf);
        owned.CheckInfo();
        Assert.True(album.InfoWindow.activeSelf);
        Assert.Equal(5, album.infoIndex);
        Assert.False(owned.NotificationObject.activeSelf);
    }

    [Fact]
    public void AlbumSelectionKeepsOneCrownAndTheRandomSlotPicksAnAvailableCat()
    {
        var gc = Game();
        // Cat 7 is the only available cat, so the random slot's pick is fixed.
        gc.avaibleCats.Add(7);
        var album = Album();
        var cat = Slot(album, 2, 0, true);
        var random = Slot(album, 0, 0, true);
        random.isItRandomSpace = true;
        Host.Frame();
        cat.ChangeSelectedCat();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCat"));
        Assert.Equal("crown", cat.Crown.GetComponent<Image>().sprite.name);
        // Choosing the random slot stores the picked cat 7 and sets RandomSelectionActive. It also
        // moves the crown: the slot crowned before gets crownBW.
        random.ChangeSelectedCat();
        Assert.Equal(7, PlayerPrefs.GetInt("SelectedCat"));
        Assert.Equal(1, PlayerPrefs.GetInt("RandomSelectionActive"));
        Assert.Equal("crownBW", cat.Crown.GetComponent<Image>().sprite.name);
        Assert.Equal("crown", random.Crown.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OpeningTheGiftPlaysTheAnimationThenRevealsTheGift()
    {
        var open = Make<OpenGift>("Present");
        open.AnimationGift = Make<Animator>("Box", open.transform).gameObject;
        // The animator starts disabled and the gift inactive, so the effects of click can be seen.
        open.AnimationGift.GetComponent<Animator>().enabled = false;
        open.btn = Make<Button>("Open", open.transform);
        open.gift = Make<ShowGift>("Gift", open.transform).gameObject;
        open.gift.AddComponent<AudioSource>().enabled = false;
        open.gift.SetActive(false);
        Host.Frame();
        open.click();
        Assert.True(open.AnimationGift.GetComponent<Animator>().enabled);
        Assert.False(open.btn.gameObject.activeSelf);
        // The gift appears between 0.6 s and 0.8 s after the click, and by 1.4 s it has grown to
        // full scale.
        Host.Run(0.6f);
        Assert.False(open.gift.activeSelf);
        Host.Run(0.2f);
        Assert.True(open.gift.activeSelf);
        Assert.True(open.gift.GetComponent<AudioSource>().enabled);
        Assert.False(open.AnimationGift.activeSelf);
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, open.gift.transform.localScale);
    }

    [Fact]
    public void PrivacyAndAgreementLinksOpenTheirPages()
    {
        var p = Privacy();
        var privacy = Make<OpenURL>("PrivacyLink");
        var agreement = Make<OpenUrltwo>("AgreementLink");
        Host.Frame();
        privacy.open();
        agreement.open();
        p.SendPrivacy();
        p.SendTerms();
        // Assert.Collection also checks the order: the two link components first, then SendPrivacy
        // and SendTerms.
        Assert.Collection(Application.OpenedURLs,
            u => Assert.EndsWith("/privacy", u), u => Assert.EndsWith("/agreement", u),
            u => Assert.Contains("privacy-policy", u), u => Assert.Contains("terms-and-conditions", u));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void AchievementBadgeShowsWhileARewardIsUnclaimed(int unlocked, bool badge)
    {
        PlayerPrefs.SetInt("AchievementsUnlocked", unlocked);
        // With one reward claimed, two unlocked achievements show the badge and one hides it.
        PlayerPrefs.SetInt("AchievementsClaimed", 1);
        Game();
        var n = Make<AchivementsNotifications>("Achievements");
        n.notificationObject = new GameObject("Badge");
        n.notificationObject.SetActive(false);
        Host.Frame();
        Assert.Equal(badge, n.notificationObject.activeSelf);
    }

    [Fact]
    public void PopUpWindowGrowsItsPartsInTurnAndShrinksOnClose()
    {
        var w = Make<OnlySelectLevel>("Window");
        w.windowPanel = Make<Image>("Panel", w.transform).gameObject;
        w.windowPanel2 = Make<Image>("Panel2", w.transform).gameObject;
        w.xbuttonX = Make<Button>("Close", w.transform).gameObject;
        Host.Frame();
        w.ShowWindow();
        Host.Frame();
        // After one frame the close button is still at zero scale while the panel has begun to
        // grow, so the parts grow in turn.
        Assert.Equal(Vector3.zero, w.xbuttonX.transform.localScale);
        Assert.NotEqual(Vector3.zero, w.windowPanel.transform.localScale);
        Host.Run(1f);
        Assert.All(new[] { w.windowPanel, w.windowPanel2, w.xbuttonX }, g => Assert.Equal(Vector3.one, g.transform.localScale));
        w.closeWindow();
        // closeWindow shrinks the first panel but leaves it active, while hideWindowObject2
        // deactivates the second panel.
        w.hideWindowObject2();
        Host.Run(1f);
        Assert.Equal(Vector3.zero, w.windowPanel.transform.localScale);
        Assert.True(w.windowPanel.activeSelf);
        Assert.False(w.windowPanel2.activeSelf);
    }

    /// <summary>
    /// Runs the nested routine to its end inside this coroutine and then calls after, so a test can
    /// tell when a coroutine with no completion signal has finished.
    /// </summary>
    static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action after)
    {
        yield return routine;
        after();
    }

    [Fact]
    public void FriendsPicturesAreDownloadedToTheCacheAndReloadedById()
    {
        var png = new Texture2D(5, 5).EncodeToPNG();
        var asked = new List<string>();
        bool failing = false;
        // Binding a TcpListener to port 0 gets a free port from the system; the listener is
        // released so that the HttpListener can take that port.
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // The server thread records each request path and answers with the same PNG, or with 404
        // once failing is set. The loop ends when server.Stop makes GetContext throw, and the
        // catch swallows that exception.
        Task.Run(() => {
            try {
                while (true) {
                    var c = server.GetContext();
                    lock (asked) asked.Add(c.Request.Url.AbsolutePath);
                    if (failing) c.Response.StatusCode = 404;
                    else c.Response.OutputStream.Write(png);
                    c.Response.Close();
                }
            } catch (Exception) { }
        });
        // Requests to the picture host are redirected to the local server. The finally block
        // removes the mapping, so later tests are not redirected.
        WWW.HostMap["graph.facebook.com"] = "127.0.0.1:" + port;
        try {
            var manager = Make<FriendsManager>("Friends");
            var friends = new[] { "1001", "1002" }.Select(id => {
                var f = Make<FriendItemPF>("Friend" + id, manager.transform);
                f._facebookID = id;
                f._profilePic = Make<Image>("Pic", f.transform);
                return f;
            }).ToList();
            // Pumps frames with short sleeps, at most 500 times, because the downloads finish on
            // other threads.
            void Until(Func<bool> ready) {
                for (int i = 0; i < 500 && !ready(); i++) {
                    Host.Frame();
                    Thread.Sleep(5);
                }
            }
            Host.Frame();
            friends.ForEach(f => f.StartCoroutine(f.getFBPicture()));
            Until(() => friends.All(f => f._profilePic.sprite != null));
            Assert.All(friends, f => Assert.Equal((5, 5f, 5f), (f._profilePic.sprite.texture.width, f._profilePic.sprite.rect.width, f._profilePic.sprite.rect.height)));
            // The paths are sorted because the two downloads run at the same time and may finish
            // in either order.
            Assert.Equal(new[] { "/1001/picture", "/1002/picture" }, asked.OrderBy(a => a));
            Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "1002.png")));

            // The cached PNG files are read back into m_localProfilePics, keyed by friend ID; the
            // bytes must match the served PNG.
            manager.GetLocalFriendsProfilePics();
            Host.Frame();
            Assert.Equal(new[] { "1001", "1002" }, manager.m_localProfilePics.Keys.OrderBy(k => k));
            Assert.Equal(png, manager.m_localProfilePics["1001"].EncodeToPNG());

            // A failed download keeps the cached picture on the disk and on screen.
            failing = true;
            bool done = false;
            // Then sets done once the failing download's coroutine has ended.
            friends[0].StartCoroutine(Then(friends[0].getFBPicture(), () => done = true));
            Until(() => done);
            Assert.True(done);
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(Application.temporaryCachePath, "1001.png")));
            // Assert.Same shows the sprite still uses the cached texture object itself, not a new
            // texture.
            Assert.Same(manager.m_localProfilePics["1001"], friends[0]._profilePic.sprite.texture);
        } finally {
            WWW.HostMap.Remove("graph.facebook.com");
            server.Stop();
        }
    }

    [Fact]
    public void DebugOptionsAreRegisteredAtStartAndRaiseBothChangeNotices()
    {
        Host.Play();
        // After Host.Play, SROptions.Current is the only registered option container.
        Assert.Same(SROptions.Current, Assert.Single(SRDebug.Instance.OptionContainers));
        var heard = new List<string>();
        SROptionsPropertyChanged panel = (s, name) => heard.Add("panel " + name);
        PropertyChangedEventHandler binding = (s, e) => heard.Add("binding " + e.PropertyName);
        SROptions.Current.PropertyChanged += panel;
        ((INotifyPropertyChanged)SROptions.Current).PropertyChanged += binding;
        // One OnPropertyChanged call raises both events, first the panel's delegate and then the
        // INotifyPropertyChanged handler.
        SROptions.Current.OnPropertyChanged("Speed");
        SROptions.Current.PropertyChanged -= panel;
        ((INotifyPropertyChanged)SROptions.Current).PropertyChanged -= binding;
        Assert.Equal(new[] { "panel Speed", "binding Speed" }, heard);
    }

    [Fact]
    public void FlipClipPlayableCarriesACopyOfItsTemplate()
    {
        var clip = new SpineSkeletonFlipClip();
        clip.template.flipX = true;
        var playable = clip.CreatePlayable(new PlayableGraph(), new GameObject("Timeline"));
        // Changing the template after CreatePlayable leaves the behaviour's flipX set, so the
        // playable holds its own copy; flipY keeps its default of false.
        clip.template.flipX = false;
        var flip = ((ScriptPlayable<SpineSkeletonFlipBehaviour>)playable).GetBehaviour();
        Assert.True(flip.flipX);
        Assert.False(flip.flipY);
    }

    [Fact]
    public void MultiKeyDictionaryMakesInnerMapsOnReadButNotOnLookUp()
    {
        var d = new MultiKeyDictionary<string, int, string>();
        // Reading the indexer creates the inner map for "cats", while ContainsKey never creates
        // one; only the read of d["dogs"] makes "dogs" appear.
        d["cats"][1] = "tiger";
        Assert.True(d.ContainsKey("cats", 1));
        Assert.False(d.ContainsKey("cats", 2));
        Assert.False(d.ContainsKey("dogs", 1));
        Assert.False(d.ContainsKey("dogs"));
        Assert.Empty(d["dogs"]);
        Assert.True(d.ContainsKey("dogs"));
    }

    [Fact]
    public void TimeStampIsTheUnixTimeInSeconds()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The range from now to now + 2 allows for the clock moving on between the two readings.
        Assert.InRange(long.Parse(Tools.getNowTimeStamp()), now, now + 2);
    }

    [Fact]
    public void TestDebugOutlivesSceneLoadsAndLogsTheLivesEachFrame()
    {
        PlayerPrefs.SetInt("Lifes", 4);
        var debug = Make<TestDebug>("Debug");
        Host.Frame();
        SceneManager.LoadScene("IntroGame");
        Host.Run(0.1f);
        Assert.Equal(new[] { "IntroGame" }, SceneManager.Loaded);
        Assert.True(debug != null);
        // Every frame, including those around the scene load, logs the lives value "4", so the
        // count equals the number of frames run.
        Assert.Equal(7, Host.Logs.Count(l => l == "4"));
    }
}
