/*
 * Drives the in-game HUD of a level. Start localizes the labels and picks the extra-move pricing.
 * Taps on power-up, pause, menu, share and purchase buttons are routed to the GameControll
 * singleton and its camera and tower controllers. The HUD also plays the win, loss and
 * endless-reward sequences. Coins and power-up stocks are read from and written to PlayerPrefs on
 * each purchase, then mirrored into GameControll counters. Timed sequences run as coroutines with
 * DOTween or iTween tweens, several guarded by boolean fields so repeated calls are ignored while
 * one runs. Start must run before the extra-moves window opens, because it seeds the cost that
 * requestExtraMoves raises.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI.ProceduralImage;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Nearly every method reaches shared state through GameControll.instance, so the scene needs that
/// singleton with its dataBase, soundControll, cameraControll and towerControll set before any
/// handler runs. Some methods reach HUD members through
/// GameControll.instance.cameraControll.gameHuds rather than through this component's own fields.
/// </summary>
public class GameHuds : MonoBehaviour {

    public Transform statsWindow;
    public Slider staminaSlider;
    public Slider healthSlider;
    

    public Text coinText;
    public Animator coinAnim;
    

    public Text timeText;
    public Image infinite;
    public Transform rewardHintHud;
    public Text rewardHintHudLabel;
    public Image rewardHintHudImage;
    public Transform rewardResultHint;
    public Text rewardHintHudTitle;
    public Transform rewardHintWindow;
    public Text rewardHintWindowLabel;
    public Text rewardResultSilverHintLabel;
    public Image rewardResultSilverHintImage;
    public Text rewardResultGoldHintLabel;
    public Image rewardResultGoldHintImage;

    public Text movesText;
    public Image staminaDrain;
    /// <summary>
    /// True while energyDrainSparkCoroutine runs; energyDrainSpark ignores further calls until that
    /// one-second cycle ends.
    /// </summary>
    bool staminaDrainSpark = false;
    public Image staminaDepleated;
    /// <summary>
    /// Guards energyDepleatedSparkCoroutine the same way, over its two-second cycle.
    /// </summary>
    bool staminaDepleatedSpark = false;
    public Image healthDrain;
    /// <summary>
    /// Guards healtDrainSparkCoroutine the same way, over its one-second cycle.
    /// </summary>
    bool healthDrainSpark = false;
    public Toggle soundButton;

    public TigerControl tigerControl;
    public TigerHudControl tigerHudControl;

    [Space(10)]
    [Header("Power Ups:")]
    public Button freezeButton;
    public Button reverseButton;
    public Button slowButton;
    public Button pushButton;
    public Button swapButton;
    public Button chainButton;
    public Image moreFR;
    public Image moreRE;
    public Image moreSL;
    public Image moreSW;
    public Image moreCH;
    public Text freezeText;
    public Text reverseText;
    public Text slowText;
    public Text pushText;
    public Text swapText;
    public Text chainText;

    public Button blockPUButton;
    public Button rowPUButton;
    public Button colPUButton;
    public Button areaPUButton;
    public Button colorPUButton;
    public Text blockPUText;
    public Text rowPUText;
    public Text colPUText;
    public Text areaPUText;
    public Text colorPUText;

    public ProceduralImage blockPUImage;
    public ProceduralImage rowPUImage;
    public ProceduralImage colPUImage;
    public ProceduralImage areaPUImage;
    public ProceduralImage colorPUImage;

    public Image blockPUSeection;
    public Image rowPUSeection;
    public Image colPUSeection;
    public Image areaPUSeection;
    public Image colorPUSeection;
    public Image blockPUSeectionFB;
    public Image rowPUSeectionFB;
    public Image colPUSeectionFB;
    public Image areaPUSeectionFB;
    public Image colorPUSeectionFB;

    /// <summary>
    /// Anchors for the horizontal power-up bar; goHorizontal uses the EX anchor and a 0.78 scale
    /// when GameControll reports an extra-large device.
    /// </summary>
    public Transform PUWindowHpos;
    public Transform PUWindowHposEX;
    public Transform PUWindowH;
    /// <summary>
    /// Slots that goHorizontal moves the five power-up buttons onto and reparents them to.
    /// </summary>
    public Transform blockPUPositionH;
    public Transform rowPUPositionH;
    public Transform colPUPositionH;
    public Transform areaPUPositionH;
    public Transform colorPUPositionH;

    public Transform PUWindowVpos;
    public Transform PUWindowVposEX;
    public Transform PUWindowV;
    /// <summary>
    /// Slots used the same way by goVertical.
    /// </summary>
    public Transform blockPUPositionV;
    public Transform rowPUPositionV;
    public Transform colPUPositionV;
    public Transform areaPUPositionV;
    public Transform colorPUPositionV;

    public Image imagePow;

    /// <summary>
    /// Public accessor over the private delayForUpdate_ field, which starts at 0.25.
    /// </summary>
    public float delayForUpdate { get { return delayForUpdate_; } set { delayForUpdate_ = value; } }

    public Transform [] locks;
    public Text [] freeText;
    public Text [] freeTimer;

    [HideInInspector]
    public float introConditionTime = .75f;
    [HideInInspector]
    float delayForUpdate_ = 0.25f;


    [Space(10)]
    [Header("Status:")]

    public Text titleText;

    public Image mainCharImageText;
    public Image mainCharImageTextENG;

    public Text statusText;
    public Text starsText;
    public Text charsText;
    public Text npcText;
    public Text winersText;
    public Text wavesText;
    public Image iconWaves;
    public Text messageText;


    public Text map;
    public Text replay;
    public Text next;
    public Text next2;
    public Text shareFB;
    public Transform fbOptions;
    public Text claim;
    public Text claim2;
    public Text doubleReward;
    public Transform claimOptions;
    public Transform claimDoubleOptions;





    [Space(10)]
    [Header("Stars:")]

    public Transform starsBG;

    public Transform EndlessRewardImg;
    public Transform star1;
    public Animator star1Anim;
    public Transform star2;
    public Animator star2Anim;
    public Transform star3;
    public Animator star3Anim;
    public Slider starSliderBar;
    public Image starSlider1;
    public Image starSlider2;
    public Image starSlider3;
    public Transform starFX;

    [SerializeField]
    private TyEndGameSpriteSwitch spriteSwitchStars;


    public GameObject testParent;

    public Transform alphaBackground;

    public Transform pauseWindow;
    public Button unpauseButon;
    public Button repeatButon;
    public Button exitButon;
    public Button closeButon;
    /// <summary>
    /// Set to true by onPause when the pause window opens, and back to false when onContinue closes
    /// it.
    /// </summary>
    public bool paused = false;
    public Transform mainCharacterCelebration;

    [Space(10)]
    [Header("WinConditions:")]
    

    public Transform winConditionsZone;
    public Text objectivesLabel;
    public Text objectivesTempLabel;

    public Transform initialWindowConditions;
    public Transform initialContionManager;
    public Transform initialConditionPosition;
    public Transform mainContionManager;


    [Space(10)]
    [Header("Tutorial:")]

    public GameTutorial gameTutorial;

    public Transform dragLeft;
    public Transform dragRight;

    [Space(10)]
    [Header("ExtraMoves:")]

    public Transform moreMovesWindow;
    public Text actualCoinsLabel;
    public Text noMoreMovesLabel;
    public Text addFiveMovesLabel;
    public Text keepPlayingLavel;
    public Text newMovesCost;
    public Text firstMovesCost;
    public Text keepPlayingLavelVideo;
    public Text videoLabel;
    /// <summary>
    /// Coin price of the next extra-moves purchase. Start seeds it with the initial cost, and
    /// requestExtraMoves raises it before showing it.
    /// </summary>
    public int actualMovesCost = 0;
    public Transform addMovesButton;
    public Transform addMovesCloseButton;
    public Transform addMovesFreeButton;
    public Text addMovesFreeText;
    public Transform addMovesByVideoPanel;
    public Transform plusFive;
    public Transform plusChance;
    /// <summary>
    /// Set by the rewarded-video close handler so that addExtraMoves handles a video-paid continue.
    /// That handler credits the coins first, and the purchase then lowers the price back.
    /// addExtraMoves clears the flag at the end of every call.
    /// </summary>
    public bool freeExtraMoves = false;
    [SerializeField]
    private TyEndGameSpriteSwitch spriteSwitch;




    [Space(10)]
    [Header("ExtraPow:")]

    public Transform morePUPWindow;
    public Text actualCoinsPULabel;
    public Image powerUpImage;
    public Text puTitle;
    public Text puDescription;
    public Text buyLabel;
    public Text buyLabelOne;
    /// <summary>
    /// Power-up id picked in requestExtraPUP and read by both buy buttons: 1 block, 2 row, 3 col, 4
    /// area, 5 color, the same numbering the on*PU handlers pass.
    /// </summary>
    public int idPUPBuy = 0;
    public Text newPUCost;
    public Text newPUCostOne;
    /// <summary>
    /// Prices that setPUCost fills for the three-pack (actualPUCost) and the single item
    /// (actualPUCostOne) of the selected power-up.
    /// </summary>
    public int actualPUCost = 0;
    public int actualPUCostOne = 0;




    [Space(10)]
    [Header("PowerUpDescription:")]

    public Transform powerUpDescriptionWindow;
    public Image powerUpImage2;
    public Text puTitle2;
    public Text puDescription2;
    public Transform powerUpDescriptionWindowEscapePosition;


    public UnlimitedPowerUpController infinitePowerUps;


    [Space(10)]
    [Header("Achivements:")]

    public Transform achivementDescriptionWindow;
    public Text achivementDescriptionTxt;
    public Text achivementTitleTxt;
    public Transform achivementDescriptionWindowEscapePosition;
    public Transform achivementDescriptionWindowInPosition;




    [Space(10)]
    [Header("Shop:")]

    public Transform shopWindow;
    public Transform flashSale;
    public Text vidasIli1;
    public Text vidasIli2;
    public Text vidasIli3;
    public Text vidasIli4;
    public Text comprarMon;



    [Space(10)]
    [Header("Replay:")]

    public WindowAnimation _replayWindowAnimation;
    public SetConditions _setConditions;
    public PowerUpActivation _powerUpActivation;
    public LoadLevel _loadLevel;
    public Text objectivesReplayTxt;
    public Text boostersReplayTxt;
    public Text playReplayTxt;
    public Text actualBoosterCoinsLabel;
    public Text actualPoints;
    public Button pauseButton;
    public WindowAnimation floatMenu;
    public Transform xMusic;
    public Transform xSound;

    private string androidGameID = "ANDROID_GAME_ID";
    private string iosGameID = "IOS_GAME_ID";

    /// <summary>
    /// While true, onContinue does nothing. onShare sets it, and waitingFBCoroutine clears it once
    /// the share finishes or three seconds pass.
    /// </summary>
    public bool waitingFB = false;
    public Transform gameLogo;
    
    private bool unityAdsInitialized = false;

    public Transform sharePlus;
    
    [HideInInspector]
    public int baseMoves = 25;
    public Image shield;
    [HideInInspector]
    public int rewardCounter = 0;
    public GameObject skipButton;
    public Text tapToSkipTxt;

    public CatCelebrationGift celebrationGift;

    public Transform conditionsBackPanel;
    public RewardReader rewardReader;

    public Transform textTap;
    public Text newItemLabel;
    public GameObject ChainLevelController;
    /// <summary>
    /// Lets updateRewardCounter start a punch animation only after the previous one has completed.
    /// </summary>
    bool rewardAnimCoolDown = true;

    /// <summary>
    /// Localizes the HUD and sets the extra-move pricing tier. StartAdds runs first so the video
    /// continue option is decided before any label is set.
    /// </summary>
    private void Start() {
       
        StartAdds();

        // Any OS language other than Spanish shows the English character-title image instead of
        // the Spanish one.
        if (GameControll.instance.dataBase.osLang != SystemLanguage.Spanish) {
            mainCharImageText.gameObject.SetActive(false);
            mainCharImageTextENG.gameObject.SetActive(true);
        }
        else {
            mainCharImageText.gameObject.SetActive(true);
            mainCharImageTextENG.gameObject.SetActive(false);
        }
        
        // SLAVES gameplay has no wave counter, so both the wave text and its icon are hidden.
        if (GameControll.instance.typeGameplay == TGame.mode.SLAVES) {
            wavesText.gameObject.SetActive(false);
            iconWaves.gameObject.SetActive(false);
        }

        if (!GameControll.instance.gameSound) {
            soundButton.isOn = false;
        }

        titleText.text = GameControll.instance.dataBase.getInGameText("pause");
        // A positive arcadeMode replaces the numbered level status with the endless reward image
        // and hides the star group.
        if (GameControll.instance.arcadeMode > 0) {
            statusText.text = GameControll.instance.dataBase.getInGameText("");
            EndlessRewardImg.gameObject.SetActive(true);
            spriteSwitchStars.transform.parent.gameObject.SetActive(false);
        }
        else {
            statusText.text = GameControll.instance.dataBase.getInGameText("status")+" "+GameControll.instance.level;
        }

        movesText.text = GameControll.instance.dataBase.getInGameText("moves"); 


        newItemLabel.text = GameControll.instance.dataBase.getInGameText("yourReward");


        claim.text = GameControll.instance.dataBase.getInGameText("claim");
        claim2.text = GameControll.instance.dataBase.getInGameText("claim");
        doubleReward.text = GameControll.instance.dataBase.getInGameText("double");
        


        noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("NoMoves");
        addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMoves");
        keepPlayingLavel.text = GameControll.instance.dataBase.getInGameText("KeepPlaying");
        keepPlayingLavelVideo.text = GameControll.instance.dataBase.getInGameText("KeepPlaying");
        videoLabel.text = GameControll.instance.dataBase.getInGameText("seeVideo3");

        // First-time tier: it applies when no continue has been recorded yet (ContinuesByLevel is
        // 0) or only level 1 is unlocked, and maxLevel is at most 20. It uses the FT constants and
        // shows the free add-moves button in place of the paid and close buttons. Every other case
        // uses the LT constants. The Global fields are static, so the chosen tier stays for every
        // reader until Start runs again.
        if (PlayerPrefs.GetInt("ContinuesByLevel") == 0 ||GameControll.instance.maxLevel == 1 ) {
            if (GameControll.instance.maxLevel <= 20) {
                Global.INITIAL_EXTRA_MOVES_COST = Global.FT_INITIAL_EXTRA_MOVES_COST;
                Global.INCREMENT_EXTRA_MOVES_COST = Global.FT_INCREMENT_EXTRA_MOVES_COST;
                addMovesButton.gameObject.SetActive(false);
                addMovesFreeButton.gameObject.SetActive(true);
                addMovesCloseButton.gameObject.SetActive(false);
                addMovesFreeText.text = GameControll.instance.dataBase.getInGameText("freePow");
            }
            else {
                Global.INITIAL_EXTRA_MOVES_COST = Global.LT_INITIAL_EXTRA_MOVES_COST;
                Global.INCREMENT_EXTRA_MOVES_COST = Global.LT_INCREMENT_EXTRA_MOVES_COST;
            }
        }
        else {
            Global.INITIAL_EXTRA_MOVES_COST = Global.LT_INITIAL_EXTRA_MOVES_COST;
            Global.INCREMENT_EXTRA_MOVES_COST = Global.LT_INCREMENT_EXTRA_MOVES_COST;
        }

        // This is only the base cost: requestExtraMoves adds INCREMENT_EXTRA_MOVES_COST before
        // showing it. With an initial cost of 10 and an increment of 5, the first window asks 15
        // and the second 20.
        actualMovesCost = Global.INITIAL_EXTRA_MOVES_COST;


        map.text = GameControll.instance.dataBase.getInGameText("map");
        replay.text = GameControll.instance.dataBase.getInGameText("replay");
        // On the highest unlocked level, both next buttons read the "PlaceButton" text instead of
        // "next".
        if (GameControll.instance.maxLevel == GameControll.instance.level) {
            next.text = GameControll.instance.dataBase.getInGameText("PlaceButton");
            next2.text = GameControll.instance.dataBase.getInGameText("PlaceButton");
        }
        else {
            next.text = GameControll.instance.dataBase.getInGameText("next");
            next2.text = GameControll.instance.dataBase.getInGameText("next");
        }
        shareFB.text = GameControll.instance.dataBase.getInGameText("shareFB");

        textTap.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("TapTuto");

        buyLabel.text = GameControll.instance.dataBase.getGUI_Text("comprar") + " 3";
        buyLabelOne.text = GameControll.instance.dataBase.getGUI_Text("comprar") + " 1";


        objectivesLabel.text = GameControll.instance.dataBase.getInGameText("objectives");
        objectivesTempLabel.text = GameControll.instance.dataBase.getInGameText("objectives");
        // The X overlays mark sound or music as off, following the same PlayerPrefs flags that
        // onSoundFloatMenu and onMusicFloatMenu toggle.
        if (PlayerPrefs.GetInt("SoundOff") == 1) {
            xSound.gameObject.SetActive(true);
        }
        else {
            xSound.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("MusicOff") == 1) {
            xMusic.gameObject.SetActive(true);
        }
        else {
            xMusic.gameObject.SetActive(false);
        }


        waitingFB = false;

        // Pre-fills both cost labels with the price the first requestExtraMoves will charge, the
        // initial cost plus one increment; arcade mode shows a fixed 24 instead.
        if (GameControll.instance.arcadeMode == 0) {
            newMovesCost.text = "" + (Global.INCREMENT_EXTRA_MOVES_COST + Global.INITIAL_EXTRA_MOVES_COST);
            firstMovesCost.text = "" + (Global.INCREMENT_EXTRA_MOVES_COST + Global.INITIAL_EXTRA_MOVES_COST);
        }
        else {
            newMovesCost.text = "" + 24;
            firstMovesCost.text = "" + 24;
        }


        initWindows();

    }


    public void initWindows() {
        StartCoroutine(initWindowsCoroutine());
    }

    /// <summary>
    /// After one second, collapses the float menu to zero scale on the pause button, the point that
    /// onOpenFloatMenu grows it from.
    /// </summary>
    IEnumerator initWindowsCoroutine() {
        yield return new WaitForSeconds(1f);
        floatMenu.transform.localScale = new Vector3(0, 0, 0);
        floatMenu.transform.position = pauseButton.transform.position;

    }

    /// <summary>
    /// Opens the replay window with a fresh coin balance from PlayerPrefs. Each optional helper
    /// that is assigned rebuilds its part: conditions and stars, power-up activations, and the
    /// level to load. onRepeat reaches this only when the player has lives and maxLevel is above 6.
    /// </summary>
    void openReplayWindow() {
        _replayWindowAnimation.gameObject.SetActive(true);
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        actualBoosterCoinsLabel.text = "" + GameControll.instance.actualCoins;
        if (_replayWindowAnimation != null) {
            _replayWindowAnimation.ShowWindow();
        }
        if (_setConditions != null) {
            _setConditions.forceLevel();
            _setConditions.set();
            _setConditions.setStars(GameControll.instance.stars);
        }

        if (_powerUpActivation != null) {
            _powerUpActivation.checkActivations();
        }

        if (_loadLevel != null) {
            _loadLevel.SetLevel();
        }

        boostersReplayTxt.text = GameControll.instance.dataBase.getGUI_Text("iniciar");
        playReplayTxt.text = GameControll.instance.dataBase.getGUI_Text("jugar");
        objectivesReplayTxt.text = GameControll.instance.dataBase.getInGameText("objectives");


       
    }

    /// <summary>
    /// Shows the continue-by-video panel only when data collection is allowed, maxLevel has reached
    /// MIN_LEVEL_FOR_CONTINUE_BY_VIDEO and the device has network. It then also needs either a
    /// valid extra move with three or fewer stored lives (or arcade mode), or a replay of an
    /// earlier level. In every other case the paid add-moves button shows instead.
    /// </summary>
    private void StartAdds()
    {
        freeExtraMoves = false;

        int lifesCounter = PlayerPrefs.GetInt("Lifes");
        if (GameControll.instance.allowDataCollection && GameControll.instance.maxLevel >= Global.MIN_LEVEL_FOR_CONTINUE_BY_VIDEO && Application.internetReachability != NetworkReachability.NotReachable) {

            if (((lifesCounter <= 3 || GameControll.instance.arcadeMode > 0) && GameControll.instance.isValidExtraMove())  || GameControll.instance.level < GameControll.instance.maxLevel) {
                showVideoOption();
            }
            else {
                hideVideoOption();
            }
        }
        else {
            hideVideoOption();
        }
    }


    public void ShowAd() {
        ExampleAds.GetInstance().ShowReward();
    }

    /// <summary>
    /// showVideoOption and hideVideoOption keep the video panel and the paid button mutually
    /// exclusive: each turns one on and the other off.
    /// </summary>
    public void showVideoOption(){
        addMovesByVideoPanel.gameObject.SetActive(true);
        addMovesButton.gameObject.SetActive(false);
    }

    public void hideVideoOption() {
        addMovesByVideoPanel.gameObject.SetActive(false);
        addMovesButton.gameObject.SetActive(true);
    }

    #region Video AdColony

    /// <summary>
    /// Runs after a rewarded video closes. For extra moves, it first credits actualMovesCost coins
    /// and sets freeExtraMoves, so the charge in addExtraMoves nets to zero. When getDoubleReward
    /// armed doubleRewardVideo, it pays doubleEndlessCoins instead.
    /// </summary>
    private void RewardedVideoAdClosedEvent() {
        GameControll.instance.restoreAudioAfterVideo();
        GameControll.instance.afView("INGAME", true);
        if (!doubleRewardVideo) {
            GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins + actualMovesCost);
            freeExtraMoves = true;
            addExtraMoves();
            hideVideoOption();
        }
        else {
            doubleEndlessCoins();
        }
    }
    #endregion

    /// <summary>
    /// Moves the five power-up buttons into the horizontal bar. Each button takes its slot's world
    /// position before SetParent, which keeps world position by default, so the button lands
    /// exactly on the slot.
    /// </summary>
    public void goHorizontal() {

        PUWindowV.gameObject.SetActive(false);
        PUWindowH.gameObject.SetActive(true);
        if (GameControll.instance.extraLargeDevice) {
            PUWindowV.localScale = new Vector3(0.78f, 0.78f, 0.78f);
        }

        blockPUButton.transform.position = blockPUPositionH.position;
        blockPUButton.transform.SetParent(blockPUPositionH);

        rowPUButton.transform.position = rowPUPositionH.position;
        rowPUButton.transform.SetParent(rowPUPositionH);

        colPUButton.transform.position = colPUPositionH.position;
        colPUButton.transform.SetParent(colPUPositionH);

        areaPUButton.transform.position = areaPUPositionH.position;
        areaPUButton.transform.SetParent(areaPUPositionH);

        colorPUButton.transform.position = colorPUPositionH.position;
        colorPUButton.transform.SetParent(colorPUPositionH);

        if (GameControll.instance.extraLargeDevice) {
            PUWindowH.transform.position = PUWindowHposEX.position;
            PUWindowH.localScale = new Vector3(0.78f, 0.78f, 0.78f);
        }
        else {

            PUWindowH.transform.position = PUWindowHpos.position;
            PUWindowH.localScale = new Vector3(1, 1, 1);
        }


        // Lines the pause button up with the bar's x while keeping its own y and z.
        pauseButton.transform.position = new Vector3(PUWindowH.transform.position.x, pauseButton.transform.position.y, pauseButton.transform.position.z);
    }

    bool hitCoolDown = true;
    /// <summary>
    /// Punches the time text once; calls during the 0.5 s punch are ignored until endHitMoves
    /// reopens the cooldown from the tween's completion callback.
    /// </summary>
    public void hitMoves() {
        if (hitCoolDown) {
            hitCoolDown = false;
            timeText.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f, 8, 1).OnComplete(endHitMoves);
        }
    }
    public void endHitMoves() {
        hitCoolDown = true;
    }

    /// <summary>
    /// Mirror of goHorizontal for the vertical bar. It also scales the power-up and achievement
    /// description windows to 0.78 on extra-large devices and back to 1 otherwise.
    /// </summary>
    public void goVertical() {
        PUWindowV.gameObject.SetActive(true);
        PUWindowH.gameObject.SetActive(false);
        if (GameControll.instance.extraLargeDevice) {
            PUWindowH.localScale = new Vector3(1, 1, 1);
        }

        blockPUButton.transform.position = blockPUPositionV.position;
        blockPUButton.transform.SetParent(blockPUPositionV);

        rowPUButton.transform.position = rowPUPositionV.position;
        rowPUButton.transform.SetParent(rowPUPositionV);

        colPUButton.transform.position = colPUPositionV.position;
        colPUButton.transform.SetParent(colPUPositionV);

        areaPUButton.transform.position = areaPUPositionV.position;
        areaPUButton.transform.SetParent(areaPUPositionV);

        colorPUButton.transform.position = colorPUPositionV.position;
        colorPUButton.transform.SetParent(colorPUPositionV);



        if (GameControll.instance.extraLargeDevice) {
            PUWindowV.transform.position = PUWindowVposEX.position;
            PUWindowV.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            powerUpDescriptionWindow.localScale =new Vector3(0.78f, 0.78f, 0.78f);
            achivementDescriptionWindow.localScale = new Vector3(0.78f, 0.78f, 0.78f);
        }
        else {
            PUWindowV.transform.position = PUWindowVpos.position;
            PUWindowV.localScale = new Vector3(1,1,1);
            powerUpDescriptionWindow.localScale = new Vector3(1, 1, 1);
            achivementDescriptionWindow.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Closes the gap left by the push button by shifting each later button into its neighbour's
    /// place. The order matters: each line reads a position before the next line overwrites it.
    /// </summary>
    public void hidePush() {
        chainButton.transform.position = swapButton.transform.position;
        swapButton.transform.position = slowButton.transform.position;
        slowButton.transform.position = pushButton.transform.position;
        pushButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each of these power handlers acts only once the game has started, and then clears any
    /// tutorial step tied to that power.
    /// </summary>
    public void onFreeze() {
        if (GameControll.instance.gameStarted) {
            GameControll.instance.cameraControll.onFreeze();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("freeze");
        }
    }

    public void onReverse() {
        if (GameControll.instance.gameStarted) {
            GameControll.instance.cameraControll.onReverse();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("reverse");
        }
    }

    public void onSkip() {
        GameControll.instance.cameraControll.onSkip();
    }

    public void onPush() {
        // Push is the exception: it also works on level 6 before the game has started.
        if (GameControll.instance.gameStarted || GameControll.instance.level == 6) {
            GameControll.instance.cameraControll.onPush();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("push");
        }
    }

    public void onSlow() {
        if (GameControll.instance.gameStarted) {
            GameControll.instance.cameraControll.onSlow();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("slow");
        }
    }

    public void onSwap() {
        if (GameControll.instance.gameStarted) {
            GameControll.instance.cameraControll.onSwap();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("swap");
        }
    }

    public void onChain() {
        if (GameControll.instance.gameStarted) {
            GameControll.instance.cameraControll.onChain();
            GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanPowerUp("chain");
        }
    }

    /// <summary>
    /// Slides the description window onto the tiger mask with a bounce; a null sprite keeps the
    /// previous image. setPUCost then fills the texts and prices for pupID.
    /// </summary>
    public void showPowerUpDescriptionWindow(Sprite pupSprite, int pupID) {
        powerUpDescriptionWindow.DOMove(tigerControl.tigerMask.transform.position, .5f).SetEase(Ease.OutBounce);
        if (pupSprite != null) {
            powerUpImage2.sprite = pupSprite;
        }

        setPUCost(pupID);

    }

    public void hidePowerUpDescriptionWindow() {
        powerUpDescriptionWindow.DOMove(powerUpDescriptionWindowEscapePosition.position, .3f);
    }

    /// <summary>
    /// Editor context-menu action that shows both description windows with id 1.
    /// </summary>
    [ContextMenu("forceShowWindows")]
    public void forceShowWindows() {
        showPowerUpDescriptionWindow(null,1);
        showAchivementDescriptionWindow(1);
    }


    /// <summary>
    /// The id is zero-based: achievement 0 reads the keys "Achivement_1" and "Achivement_1_t". The
    /// window slides in over 0.5 s, while the coroutine plays the sound at 0.3 s and slides the
    /// window out at 3 s.
    /// </summary>
    public void showAchivementDescriptionWindow(int achivementID) {
        achivementDescriptionTxt.text = GameControll.instance.dataBase.getInGameText("Achivement_" + (achivementID + 1));
        achivementTitleTxt.text = GameControll.instance.dataBase.getInGameText("Achivement_" + (achivementID + 1)+"_t");
        achivementDescriptionWindow.DOMove(achivementDescriptionWindowInPosition.position, .5f).SetEase(Ease.OutBounce);
        StartCoroutine(hideAchivementDescriptionWindowCoroutine());
    }
    private IEnumerator hideAchivementDescriptionWindowCoroutine() {
        yield return new WaitForSeconds(0.3f);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.achievementSound, GameControll.instance.soundControll.transform.position);
        yield return new WaitForSeconds(2.7f);
        achivementDescriptionWindow.DOMove(achivementDescriptionWindowEscapePosition.position, .3f);

    }

    /// <summary>
    /// Handles the block power-up, id 1. If it is already armed, a tap disarms it. Otherwise,
    /// during play with stock or an infinite wand on this level, it resets every selection, then
    /// arms this one with outline, highlight, tiger animation and description window. With no
    /// stock, or before the game starts, it opens the purchase window for id 1 instead.
    /// </summary>
    public void onBlockPU() {
        if (GameControll.instance.executeBlockPU) {
            GameControll.instance.cameraControll.resetPU();
            resetPU();
        }
        else {
            if (GameControll.instance.gameStarted) {
                if (GameControll.instance.blockPUCounter > 0 || GameControll.instance.infiniteWandOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    GameControll.instance.cameraControll.onBlockPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position, 0.9f);
                    blockPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(blockPUButton.GetComponent<Image>().sprite);
                    blockPUSeection.gameObject.SetActive(true);
                    // On the level assigned to the wand tutorial, arming it also shows the
                    // tutorial's defend step.
                    if (GameControll.instance.level == GameControll.instance.tutorialWandOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(blockPUButton.GetComponent<Image>().sprite, 1);
                }
                else {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    requestExtraPUP(blockPUButton.GetComponent<Image>().sprite,1);
                }

            }
            else {
                GameControll.instance.cameraControll.resetPU();
                resetPU();
                requestExtraPUP(blockPUButton.GetComponent<Image>().sprite, 1);
            }

        }
    }
    /// <summary>
    /// Same scheme as onBlockPU for the row power-up: id 2, the infinite plane flag and the plane
    /// tutorial level.
    /// </summary>
    public void onRowPU() {
        if (GameControll.instance.executeRowPU) {
            GameControll.instance.cameraControll.resetPU();
            resetPU();
        }
        else {
            if (GameControll.instance.gameStarted) {
                if (GameControll.instance.rowPUCounter > 0 || GameControll.instance.infinitePlaneOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    GameControll.instance.cameraControll.onRowPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position,0.9f);
                    rowPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(rowPUButton.GetComponent<Image>().sprite);
                    rowPUSeection.gameObject.SetActive(true);
                    if (GameControll.instance.level == GameControll.instance.tutorialPlaneOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }
                    showPowerUpDescriptionWindow(rowPUButton.GetComponent<Image>().sprite, 2);
                }
                else {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    requestExtraPUP(rowPUButton.GetComponent<Image>().sprite,2);
                }
            }
            else {
                GameControll.instance.cameraControll.resetPU();
                resetPU();
                requestExtraPUP(rowPUButton.GetComponent<Image>().sprite, 2);
            }
        }

    }
    /// <summary>
    /// Same scheme for the column power-up: id 3, the infinite hammer flag and the hammer tutorial
    /// level.
    /// </summary>
    public void onColPU() {
        if (GameControll.instance.executeColPU) {
            GameControll.instance.cameraControll.resetPU();
            resetPU();
        }
        else {
            if (GameControll.instance.gameStarted) {
                if (GameControll.instance.colPUCounter > 0 || GameControll.instance.infiniteHammerOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    GameControll.instance.cameraControll.onColPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position,0.9f);
                    colPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(colPUButton.GetComponent<Image>().sprite);
                    colPUSeection.gameObject.SetActive(true);
                    if (GameControll.instance.level == GameControll.instance.tutorialHammerOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }
                    showPowerUpDescriptionWindow(colPUButton.GetComponent<Image>().sprite, 3);
                }
                else {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    requestExtraPUP(colPUButton.GetComponent<Image>().sprite,3);
                }

            }
            else {
                GameControll.instance.cameraControll.resetPU();
                resetPU();
                requestExtraPUP(colPUButton.GetComponent<Image>().sprite, 3);
            }
        }
    }
    /// <summary>
    /// Same scheme for the area power-up: id 4, the infinite TNT flag and the TNT tutorial level.
    /// </summary>
    public void onAreaPU() {
        if (GameControll.instance.executeAreaPU) {
            GameControll.instance.cameraControll.resetPU();
            resetPU();
        }
        else {
            if (GameControll.instance.gameStarted) {
                if (GameControll.instance.areaPUCounter > 0 || GameControll.instance.infiniteTNTOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    GameControll.instance.cameraControll.onAreaPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position,0.9f);
                    areaPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(areaPUButton.GetComponent<Image>().sprite);
                    areaPUSeection.gameObject.SetActive(true);
                    if (GameControll.instance.level == GameControll.instance.tutorialTNTOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }
                    showPowerUpDescriptionWindow(areaPUButton.GetComponent<Image>().sprite, 4);
                }
                else {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    requestExtraPUP(areaPUButton.GetComponent<Image>().sprite,4);
                }

            }
            else {
                GameControll.instance.cameraControll.resetPU();
                resetPU();
                requestExtraPUP(areaPUButton.GetComponent<Image>().sprite, 4);
            }
        }
    }
    /// <summary>
    /// Same scheme for the color power-up: id 5, the infinite unicorn flag and the unicorn tutorial
    /// level.
    /// </summary>
    public void onColorPU() {
        if (GameControll.instance.executeColorPU) {
            GameControll.instance.cameraControll.resetPU();
            resetPU();
        }
        else {
            if (GameControll.instance.gameStarted) {
                if (GameControll.instance.colorPUCounter > 0 || GameControll.instance.infiniteUnicornOnLevel) {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    GameControll.instance.cameraControll.onColorPU();
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.selectPowerUp, GameControll.instance.soundControll.transform.position,0.9f);
                    colorPUButton.GetComponent<Outline>().enabled = true;
                    tigerControl.playPowerOn(colorPUButton.GetComponent<Image>().sprite);
                    colorPUSeection.gameObject.SetActive(true);
                    if (GameControll.instance.level == GameControll.instance.tutorialUnicornOnLevel) {
                        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
                    }

                    showPowerUpDescriptionWindow(colorPUButton.GetComponent<Image>().sprite, 5);
                }
                else {
                    GameControll.instance.cameraControll.resetPU();
                    resetPU();
                    requestExtraPUP(colorPUButton.GetComponent<Image>().sprite,5);
                }

            }
            else {
                GameControll.instance.cameraControll.resetPU();
                resetPU();
                requestExtraPUP(colorPUButton.GetComponent<Image>().sprite, 5);
            }
        }
    }
    /// <summary>
    /// Clears the outline and highlight from all five buttons, stops the tiger's power animation,
    /// plays the deselect sound and slides the description window away. Every arming path in the
    /// handlers above calls it first, so at most one button is left highlighted.
    /// </summary>
    public void resetPU() {
        blockPUButton.GetComponent<Outline>().enabled = false;
        rowPUButton.GetComponent<Outline>().enabled = false;
        colPUButton.GetComponent<Outline>().enabled = false;
        areaPUButton.GetComponent<Outline>().enabled = false;
        colorPUButton.GetComponent<Outline>().enabled = false;

        blockPUSeection.gameObject.SetActive(false);
        rowPUSeection.gameObject.SetActive(false);
        colPUSeection.gameObject.SetActive(false);
        areaPUSeection.gameObject.SetActive(false);
        colorPUSeection.gameObject.SetActive(false);

        tigerControl.playPowerOff();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.deselectPowerUp, GameControll.instance.soundControll.transform.position,0.9f);

        hidePowerUpDescriptionWindow();
    }

    /// <summary>
    /// Level numbers of 10000 or more leave through exitFromEndlesCoroutine while the tower's end
    /// sequence has not started. Every other case quits through the camera controller.
    /// </summary>
    public void onHome() {
        HideBanner();
        if (GameControll.instance.level >= 10000  && !GameControll.instance.towerControll.endSecuence) {
            StartCoroutine(exitFromEndlesCoroutine());
        }
        else {
            
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
            GameControll.instance.cameraControll.onQuit();
            
        }
    }

    /// <summary>
    /// Closes the pause window, stops play and runs the tower's loss sequence. After 0.925 s it
    /// turns the pause window into the endless result layout.
    /// </summary>
    IEnumerator exitFromEndlesCoroutine() {
        onContinue();
        yield return new WaitForSeconds(0.25f);
        GameControll.instance.stop = true;
        GameControll.instance.winSecuenceFire = true;
        GameControll.instance.towerControll.looseSecuence();
        yield return new WaitForSeconds(0.57f + 0.355f);
        endlessWindowSetUp();
    }

    /// <summary>
    /// Restarts the level directly when maxLevel is 6 or less, the stored lives are zero, or the
    /// level number is 10000 or more. Otherwise it opens the replay window first.
    /// </summary>
    public void onRepeat() {
        int actualLifes = PlayerPrefs.GetInt("Lifes");

        if (GameControll.instance.maxLevel <= 6 || actualLifes == 0 || GameControll.instance.level >= 10000) {
            onRepeatLevel();
        }
        else {
            openReplayWindow();
        }
    }

    public void onRepeatLevel() {
        HideBanner();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
        GameControll.instance.cameraControll.onRepeat();
    }

    public void onSound() {
        GameControll.instance.cameraControll.onSound(soundButton.isOn);
    }

    /// <summary>
    /// Win path: releases new NPCs, adds the star bonus and sets the victory title, then picks the
    /// end buttons. In SLAVES mode the unpause button is hidden only when no next level exists.
    /// Elsewhere, share options show on the highest unlocked level when data collection is allowed
    /// and maxLevel has reached MIN_LEVEL_FOR_SHARE; otherwise unpause shows. Repeat, exit and
    /// close are hidden.
    /// </summary>
    public void onWin() {
        GameControll.instance.releaseNewCNPCs();
        GameControll.instance.calcStarsBonus();
        ChainLevelController.SetActive(false);

        titleText.text = GameControll.instance.dataBase.getInGameText("victory");
        if (GameControll.instance.typeGameplay == TGame.mode.SLAVES) {
            if (!GameControll.instance.dataBase.nextLevelAvalible) {
                unpauseButon.gameObject.SetActive(false);
                GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialExplainNoNPC();
            }
        }
        else {

            if (GameControll.instance.allowDataCollection && GameControll.instance.maxLevel == GameControll.instance.level && GameControll.instance.maxLevel >= Global.MIN_LEVEL_FOR_SHARE) {
                fbOptions.gameObject.SetActive(true);
            }
            else {
                unpauseButon.gameObject.SetActive(true);
            }
            repeatButon.gameObject.SetActive(false);
            exitButon.gameObject.SetActive(false);
            closeButon.gameObject.SetActive(false);
        }

        StartCoroutine(divideTimeForWinSecuence());
        // Adds one to the stored Loadinter counter before asking ExampleAds for an interstitial.
        PlayerPrefs.SetInt("Loadinter", PlayerPrefs.GetInt("Loadinter") + 1);
        ExampleAds.GetInstance().LevelShowinter();


    }


    /// <summary>
    /// Replaying a level below maxLevel forces the skip flag, so the short branch runs. Full branch
    /// timeline: win box sequence and character in at 0 s, character out at 3.75 s, tower unmasked
    /// at 5 s, result window at 6 s through waitForWindow. Short branch: the tower is masked only
    /// on the frontier level, the character leaves, unmask at 1.25 s, window at 2 s.
    /// </summary>
    IEnumerator divideTimeForWinSecuence() {
        if (GameControll.instance.maxLevel > GameControll.instance.level) {
            GameControll.instance.towerControll.skipEndingCelebrationFlag = true;
        }
        if (!GameControll.instance.towerControll.skipEndingCelebrationFlag) {

            GameControll.instance.towerControll.crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().winSecuence();
            gameTutorial.masckTower();
            showMainCharacter();
            StartCoroutine(waitForWindow(6f));
            yield return new WaitForSeconds(3.75f);

            hideMainCharacter();
            yield return new WaitForSeconds(1.25f);
            gameTutorial.unMasckTower();
        }
        else {
            if (GameControll.instance.maxLevel <= GameControll.instance.level) {
                gameTutorial.masckTower();
            }
            hideMainCharacter();
            StartCoroutine(waitForWindow(2f));
            yield return new WaitForSeconds(1.25f);
            gameTutorial.unMasckTower();
        }
    }

    /// <summary>
    /// Loss path: endless mode first converts collected rewards into coins. Then the defeat buttons
    /// are set (repeat and exit on, unpause and close off), and the result window opens after 0.5
    /// s.
    /// </summary>
    public void onLoose() {
        if (GameControll.instance.arcadeMode > 0) {
            calcGoldCoins();
        }


        GameControll.instance.calcStarsBonus();


        unpauseButon.gameObject.SetActive(false);
        exitButon.gameObject.SetActive(true);
        repeatButon.gameObject.SetActive(true);
        closeButon.gameObject.SetActive(false);

        titleText.text = GameControll.instance.dataBase.getInGameText("defeat");

        StartCoroutine(waitForWindow(0.5f));
    }

    public void enableSharePlus() {
    }
    /// <summary>
    /// Starts the screenshot share and holds onContinue back until waitingFBCoroutine releases it.
    /// </summary>
    public void onShare() {
        waitingFB = true;
        StartCoroutine(waitingFBCoroutine());
        GameControll.instance.ScreenShootShareProcess(0f);
    }

    IEnumerator waitingFBCoroutine() {
        // Polls every 0.1 s for at most 3 s, leaving early once GameControll raises shareFlag;
        // either way the pause window is then closed.
        for (float total = 3f; total > 0 && !GameControll.instance.shareFlag; total -= 0.1f) {
            yield return new WaitForSeconds(0.1f);
        }
        waitingFB = false;
        onContinue();
    }

    /// <summary>
    /// Closes the pause window and resumes play, unless GameControll.stop is set, in which case the
    /// tap goes home instead. The whole call is ignored while a share is pending.
    /// </summary>
    public void onContinue() {

        if (!waitingFB) {
            if (!GameControll.instance.stop) {
                HideBanner();
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
                pauseWindow.GetComponent<InGameWindow>().closeWindow();
                paused = false;
            }
            else {
                onHome();
                Debug.Log("Aqui debio esconder el banner");
            }
        }
    }

    /// <summary>
    /// Moves the float menu to the pause button before showing it, and plays the open sound 0.075 s
    /// later.
    /// </summary>
    public void onOpenFloatMenu() {

        floatMenu.transform.position = pauseButton.transform.position;
        playOpenWindowSoundDelayed(.075f);
        floatMenu.ShowWindow();
    }

    public void onCloseFloatMenu() {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
        floatMenu.HideWindow();
    }

    /// <summary>
    /// The stored SoundOff flag decides the direction of the toggle, and the X overlay follows the
    /// new state before the menu closes.
    /// </summary>
    public void onSoundFloatMenu() {
        if (PlayerPrefs.GetInt("SoundOff") == 1) {
            GameControll.instance.enableSound();
            xSound.gameObject.SetActive(false);
        }
        else {
            GameControll.instance.disableSound();
            xSound.gameObject.SetActive(true);
        }
        onCloseFloatMenu();
    }

    public void onMusicFloatMenu() {
        if (PlayerPrefs.GetInt("MusicOff") == 1) {
            GameControll.instance.enableMusic();
            xMusic.gameObject.SetActive(false);
        }
        else {
            GameControll.instance.disableMusic();
            xMusic.gameObject.SetActive(true);
        }
        onCloseFloatMenu();
    }

    /// <summary>
    /// Swaps the initial conditions panel for the reward reader.
    /// </summary>
    public void loadReward() {
        initialContionManager.gameObject.SetActive(false);
        rewardReader.gameObject.SetActive(true);
    }


    #region Banner AdColony

    private void BannerAdLoadedEvent()
    {
        Debug.Log("Ya cargo el banner?");

    }
    private void BannerAdClickedEvent()
    {
      
    }

    private void BannerAdScreenPresentedEvent()
    {
      
    }

    private void BannerAdScreenDismissedEvent()
    {
      
    }

    private void BannerAdLeftApplicationEvent()
    {
       
    }

    #endregion

    /// <summary>
    /// Banner ads are requested only when data collection is allowed, no purchase has been made and
    /// maxLevel has reached MIN_LEVEL_FOR_SHARE.
    /// </summary>
    public void ShowBanner() {
        if (GameControll.instance.allowDataCollection && GameControll.instance.getPurchasesCount() == 0 && GameControll.instance.maxLevel>=Global.MIN_LEVEL_FOR_SHARE)
        {
            ExampleAds.GetInstance().ShowBanner();
        }

    }

    public void  HideBanner() {
        if (GameControll.instance.allowDataCollection && GameControll.instance.getPurchasesCount() == 0 && GameControll.instance.maxLevel >= Global.MIN_LEVEL_FOR_SHARE)
        {
        }
    }


    /// <summary>
    /// Tries the banner and closes the float menu on every call, but opens the pause window only
    /// once the game has started. The initial conditions panel is reparented into the pause window
    /// at half scale, so the objectives appear inside it.
    /// </summary>
    public void onPause() {
        ShowBanner();
        Debug.Log("Aqui debio mostrar el banner");
        onCloseFloatMenu();
        if (GameControll.instance.gameStarted) {

            pauseWindow.gameObject.SetActive(true);
            paused = true;
            GameControll.instance.cameraControll.onPause();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);
            initialContionManager.SetParent(pauseWindow.transform);
            initialContionManager.position = initialConditionPosition.position;

            initialContionManager.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            StartCoroutine(stopTime());
            pauseWindow.GetComponent<InGameWindow>().openWindow();
        }
    }

    /// <summary>
    /// Applies the same position and scale again 0.15 s later, so they are read from
    /// initialConditionPosition at that time and not only at the moment of the call.
    /// </summary>
    IEnumerator stopTime() {
        yield return new WaitForSeconds(0.15f);
        initialContionManager.position = initialConditionPosition.position;

        initialContionManager.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }



    public void onZoom() {
        GameControll.instance.cameraControll.onZoom();
    }

    /// <summary>
    /// Opens the result window after t seconds. If the celebration was not skipped on entry, the
    /// flag is read again after the wait. A skip that arrived meanwhile makes skipEnding's own
    /// divideTimeForWinSecuence open the window, so this run must not open it a second time. Both
    /// opening paths save data, open the pause window and start the star reveal.
    /// </summary>
    IEnumerator waitForWindow(float t)//Este ultimo controla el winWindow
    {
        if (!GameControll.instance.towerControll.skipEndingCelebrationFlag) {
            yield return new WaitForSeconds(t);
            if (!GameControll.instance.towerControll.skipEndingCelebrationFlag) {
                GameControll.instance.towerControll.crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().winWindowSecuence();
                GameControll.instance.cameraControll.saveData();
                onPause();
                StartCoroutine(triggerStars(0.5f));
            }
        }
        else {
            yield return new WaitForSeconds(t);
            GameControll.instance.towerControll.crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().winWindowSecuence();
            GameControll.instance.cameraControll.saveData();
            onPause();
            StartCoroutine(triggerStars(0.5f));
        }
    }

    /// <summary>
    /// Reveals the earned stars after delayStar. Each star scales to full size with an elastic ease
    /// and its own sound, with gaps of 0.1 s plus 0.3 s. Star 3 scales to x = -1, so it ends
    /// mirrored. The tiger then plays a sound for the star count.
    /// </summary>
    IEnumerator triggerStars(float delayStar)//Este inciar el movimientode las estrellas
    {
        float timeW = .3f;

        testParent.SetActive(false);
        // The group in testParent is hidden before the star background appears.
        starsBG.gameObject.SetActive(true);

        yield return new WaitForSeconds(delayStar);
        if (GameControll.instance.stars >= 1) {
            Hashtable starTween1 = new Hashtable();
            starTween1.Add("easetype", iTween.EaseType.easeOutElastic);
            starTween1.Add("time", 1f);
            starTween1.Add("scale", new Vector3(1, 1, 1));
            iTween.ScaleTo(star1Anim.gameObject, starTween1);

            GameControll.instance.soundControll.playStarSound(1);
        }
        yield return new WaitForSeconds(.1f);

        if (GameControll.instance.stars >= 2) {
            yield return new WaitForSeconds(timeW);

            Hashtable starTween2 = new Hashtable();
            starTween2.Add("easetype", iTween.EaseType.easeOutElastic);
            starTween2.Add("time", 1f);
            starTween2.Add("scale", new Vector3(1, 1, 1));
            iTween.ScaleTo(star2Anim.gameObject, starTween2);
            GameControll.instance.soundControll.playStarSound(2);
        }
        yield return new WaitForSeconds(.1f);
        if (GameControll.instance.stars >= 3) {
            yield return new WaitForSeconds(timeW);

            Hashtable starTween3 = new Hashtable();
            starTween3.Add("easetype", iTween.EaseType.easeOutElastic);
            starTween3.Add("time", 1f);
            starTween3.Add("scale", new Vector3(-1, 1, 1));
            iTween.ScaleTo(star3Anim.gameObject, starTween3);
            GameControll.instance.soundControll.playStarSound(3);
        }

        yield return new WaitForSeconds(timeW);


        GameControll.instance.cameraControll.gameHuds.tigerControl.playStarSound(GameControll.instance.stars);
    }

    /// <summary>
    /// Loads the IntroGame scene directly.
    /// </summary>
    public void onTMP() {
        SceneManager.LoadScene("IntroGame");
    }

    public void onPrintMatrix() {
        GameControll.instance.towerControll.printMatrix();
    }

    /// <summary>
    /// Fades the depleted overlay in over 0.25 s and out over 0.25 s; the flag holds off further
    /// calls for 2 s in total.
    /// </summary>
    public void energyDepleatedSpark() {
        if (!staminaDepleatedSpark) {
            StartCoroutine(energyDepleatedSparkCoroutine());
        }
    }


    IEnumerator energyDepleatedSparkCoroutine() {
        staminaDepleatedSpark = true;
        // iTween sends each value from 0 to 1 to a method named tweenOnUpdateCallBack on the
        // target object.
        iTween.ValueTo(staminaDepleated.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "onupdatetarget", staminaDepleated.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(0.25f);
        iTween.ValueTo(staminaDepleated.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.25f, "onupdatetarget", staminaDepleated.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(1.75f);
        staminaDepleatedSpark = false;
    }

    /// <summary>
    /// Same flash for the drain overlay: 0.2 s each way, locked for 1 s.
    /// </summary>
    public void energyDrainSpark() {
        if (!staminaDrainSpark) {
            StartCoroutine(energyDrainSparkCoroutine());
        }
    }


    IEnumerator energyDrainSparkCoroutine() {
        staminaDrainSpark = true;
        iTween.ValueTo(staminaDrain.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdatetarget", staminaDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(0.2f);
        iTween.ValueTo(staminaDrain.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdatetarget", staminaDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.8f);
        staminaDrainSpark = false;
    }

    /// <summary>
    /// Same one-second flash for the health drain overlay.
    /// </summary>
    public void healthDrainSparks() {
        if (!healthDrainSpark) {
            StartCoroutine(healtDrainSparkCoroutine());
        }
    }


    IEnumerator healtDrainSparkCoroutine() {
        healthDrainSpark = true;
        iTween.ValueTo(healthDrain.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdatetarget", healthDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(0.2f);
        iTween.ValueTo(healthDrain.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdatetarget", healthDrain.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.8f);
        healthDrainSpark = false;
    }

    /// <summary>
    /// Both the in-game and the initial HintsManager panels get the same win conditions; the camera
    /// controller then maps the loss conditions.
    /// </summary>
    public void setConditions() {
        GameControll.instance.dataBase.mapWinConditions(GameControll.instance.cameraControll.gameHuds.mainContionManager.GetComponent<HintsManager>());
        GameControll.instance.dataBase.mapWinConditions(GameControll.instance.cameraControll.gameHuds.initialContionManager.GetComponent<HintsManager>());

        GameControll.instance.cameraControll.mapLooseConditions();
    }

    public Vector3 winConditionsPosition() {
        return winConditionsZone.transform.position;
    }

    /// <summary>
    /// Treats the moves text position as screen coordinates and converts it to a world point 1.5
    /// units beyond the main camera's near clip plane.
    /// </summary>
    public Vector3 movesPosition() {
        return Camera.main.ScreenToWorldPoint(new Vector3(movesText.transform.position.x, movesText.transform.position.y, Camera.main.nearClipPlane + 1.5f));
    }

    /// <summary>
    /// celebrationGift is reached through the camera controller's gameHuds reference; catIn and
    /// catOut play the character's entry and exit.
    /// </summary>
    public void showMainCharacter() {
        GameControll.instance.cameraControll.gameHuds.celebrationGift.gameObject.SetActive(true);
        GameControll.instance.cameraControll.gameHuds.celebrationGift.catIn();
        GameControll.instance.cameraControll.gameHuds.tigerControl.playBlank();
        tigerControl.playWinSound();
    }

    public void hideMainCharacter() {
        GameControll.instance.cameraControll.gameHuds.celebrationGift.gameObject.SetActive(true);
        GameControll.instance.cameraControll.gameHuds.celebrationGift.catOut();
    }


    /// <summary>
    /// Resets the conditions window to zero scale at its local origin, then grows it to full size
    /// after 0.5 s with an OutBack ease. The open sound plays at 0.3 s.
    /// </summary>
    public void windowConditionEnter() {
        initialWindowConditions.transform.localScale = new Vector3(0, 0, 0);
        initialWindowConditions.transform.localPosition = new Vector3(0, 0, 0);
        initialWindowConditions.transform.DOScale(new Vector3(1, 1, 1), 0.58f).SetEase(Ease.OutBack, 1f, -1f).SetDelay(0.5f);
        playOpenWindowSoundDelayed(0.3f);
    }

    /// <summary>
    /// Shrinks the window over 0.4 s; backPosition then parks it at local x -1901 with scale 1.
    /// </summary>
    public void windowConditionOut() {
        initialWindowConditions.transform.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack, 1f, -1f).OnComplete(backPosition);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
    }

    public void playOpenWindowSoundDelayed(float delay) {
        StartCoroutine(playOpenWindowSoundCoroutine(delay));
    }

    IEnumerator playOpenWindowSoundCoroutine(float delay) {
        yield return new WaitForSeconds(delay);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);
    }

    public void backPosition() {
        initialWindowConditions.transform.localPosition = new Vector3(-1901, 0, 0);
        initialWindowConditions.transform.localScale = new Vector3(1, 1, 1);
    }

    public void disableBackWindow() {
        alphaBackground.gameObject.SetActive(false);
    }



    /// <summary>
    /// Opens the extra-moves window. The first request on each new maxLevel adds one to
    /// ContinuesByLevel, which Start reads to pick the pricing tier. The message comes from the
    /// first loss condition that has reached zero, tested in this order: moves, bbombs, pool8s,
    /// voodieBallons, then NPC count against tower health. The first two and the last show the
    /// plus-five badge; the others show the plus-chance badge.
    /// </summary>
    public void requestExtraMoves() {

        if (PlayerPrefs.GetInt("ContinuesOnLevel") != GameControll.instance.maxLevel) {
            PlayerPrefs.SetInt("ContinuesByLevel", PlayerPrefs.GetInt("ContinuesByLevel") + 1);
            PlayerPrefs.SetInt("ContinuesOnLevel", GameControll.instance.maxLevel);
        }

        moreMovesWindow.gameObject.SetActive(true);
        if ((int)GameControll.instance.dataBase.looseConditions["moves"] == 0) {

            if (plusFive != null)
                plusFive.gameObject.SetActive(true);
            if (plusChance != null)
                plusChance.gameObject.SetActive(false);

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMoves");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("NoMoves");

        }
        else if ((int)GameControll.instance.dataBase.looseConditions["bbombs"] == 0) {
            if (plusFive != null)
                plusFive.gameObject.SetActive(true);
            if (plusChance != null)
                plusChance.gameObject.SetActive(false);

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMoves");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("BBomb");

        }
        else if ((int)GameControll.instance.dataBase.looseConditions["pool8s"] == 0) {
            if (plusFive != null)
                plusFive.gameObject.SetActive(false);
            if (plusChance != null)
                plusChance.gameObject.SetActive(true);

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMoves8");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("pool8");

        }
        else if ((int)GameControll.instance.dataBase.looseConditions["voodieBallons"] == 0) {
            if (plusFive != null)
                plusFive.gameObject.SetActive(false);
            if (plusChance != null)
                plusChance.gameObject.SetActive(true);

            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMovesB");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("voodieBallons");

        }
        else if (GameControll.instance.winChars >= GameControll.instance.towerHealt) {
            if (plusFive != null)
                plusFive.gameObject.SetActive(true);
            if (plusChance != null)
                plusChance.gameObject.SetActive(false);
            addFiveMovesLabel.text = GameControll.instance.dataBase.getInGameText("AddFiveMovesV");
            noMoreMovesLabel.text = GameControll.instance.dataBase.getInGameText("invasion");

        }


        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        actualCoinsLabel.text = "" + GameControll.instance.actualCoins;
       
        // Both branches raise the cost by the same increment, so each request within a level costs
        // one increment more than the last.
        if (GameControll.instance.arcadeMode == 0) {
            actualMovesCost += Global.INCREMENT_EXTRA_MOVES_COST;
        }
        else {
            actualMovesCost += Global.INCREMENT_EXTRA_MOVES_COST;
        }
      
        newMovesCost.text = "" + actualMovesCost;
        
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);

        moreMovesWindow.GetComponent<InGameWindow>().openWindow();
    }

    public void hideRequestExtraMoves() {
        moreMovesWindow.GetComponent<InGameWindow>().closeWindow();
        hideVideoOption();
    }

    /// <summary>
    /// Declining closes the window and hands the loss back to the tower controller.
    /// </summary>
    public void cancelExtraMoves() {
        hideRequestExtraMoves();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
        GameControll.instance.towerControll.cancelExtraMoves();
    }

    /// <summary>
    /// Charges actualMovesCost from the stored coins. When the balance covers it, the player gets
    /// the moves plus matching relief: bombs normalized by 5, one pool8 chance, one balloon chance
    /// and NPCs lowered by 5. A short balance opens the shop instead.
    /// </summary>
    public void addExtraMoves() {

        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");

        if (GameControll.instance.actualCoins >= actualMovesCost) {

            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins - actualMovesCost);


            // A video-paid continue lowers the cost by one increment, undoing the raise that
            // requestExtraMoves applies next time, so a video does not make the next continue
            // dearer. Example: cost 20, increment 5, gives 15 here; the next request shows 20
            // again.
            if (!freeExtraMoves) {
                GameControll.instance.GA_extraMoves(actualMovesCost);
            }
            else {
                if (GameControll.instance.arcadeMode == 0) {
                    actualMovesCost -= Global.INCREMENT_EXTRA_MOVES_COST;
                }
                else {
                    actualMovesCost -= Global.INCREMENT_EXTRA_MOVES_COST;
                }

                newMovesCost.text = "" + actualMovesCost;
                GameControll.instance.GA_extraMoves(actualMovesCost);
            }
            hideRequestExtraMoves();
            alphaBackground.gameObject.SetActive(false);
            GameControll.instance.towerControll.addExtraMoves();
            GameControll.instance.towerControll.normalizeBombsBy(5);
            GameControll.instance.towerControll.addPool8Chance();
            GameControll.instance.towerControll.addVoodieBallonChance();

            GameControll.instance.towerControll.getDownNpcsBy(5);

            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[4], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
        }
        else {
            requestShop();
        }


        // Cleared whether or not the purchase went through, so a later coin purchase is never
        // treated as video-paid.
        freeExtraMoves = false;

    }


    /// <summary>
    /// Opens the purchase window for power-up pupID (1 to 5) with a fresh coin balance, and stores
    /// the id for the buy buttons.
    /// </summary>
    public void requestExtraPUP(Sprite pupSprite, int pupID) {

        morePUPWindow.gameObject.SetActive(true);
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        actualCoinsPULabel.text = "" + GameControll.instance.actualCoins;
        powerUpImage.sprite = pupSprite;
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openWindow, GameControll.instance.soundControll.transform.position);
        Debug.Log("requestExtraPup --- " + pupID);
        idPUPBuy = pupID;
        setPUCost(idPUPBuy);

        morePUPWindow.GetComponent<InGameWindow>().openWindow();
    }

    public void hideRequestExtraPUP() {
        morePUPWindow.GetComponent<InGameWindow>().closeWindow();
        alphaBackground.gameObject.SetActive(false);

    }

    public void cancelExtraPUP() {
        hideRequestExtraPUP();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);

    }

    /// <summary>
    /// Buys a three-pack at actualPUCost from the stored coins, or opens the shop when short.
    /// addExtraPUPOne below is the single-item version at actualPUCostOne.
    /// </summary>
    public void addExtraPUP() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        if (GameControll.instance.actualCoins >= actualPUCost) {
            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins - actualPUCost);
            addPowerUps(idPUPBuy, 3);
            hideRequestExtraPUP();
            GameControll.instance.towerControll.addExtraPUP();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyPowerUp, GameControll.instance.soundControll.transform.position);


        }
        else {
            requestShop();
        }
    }

    public void addExtraPUPOne() {
        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        if (GameControll.instance.actualCoins >= actualPUCostOne) {
            PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins - actualPUCostOne);
            addPowerUps(idPUPBuy, 1);
            hideRequestExtraPUP();
            GameControll.instance.towerControll.addExtraPUP();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyPowerUp, GameControll.instance.soundControll.transform.position);


        }
        else {
            requestShop();
        }
    }

    /// <summary>
    /// Adds num to the stored stock and to the GameControll counter of the power-up id, then logs
    /// the purchase. An unknown id credits 10 coins on top of GameControll.actualCoins instead; the
    /// callers refresh that value from PlayerPrefs just before.
    /// </summary>
    public void addPowerUps(int idPU, int num) {
        switch (idPU) {
            case 1:
                PlayerPrefs.SetInt("BlockPowerUp", PlayerPrefs.GetInt("BlockPowerUp") + num);
                GameControll.instance.blockPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "AIRDRIER_X" + num);
                break;
            case 2:
                PlayerPrefs.SetInt("RowPowerUp", PlayerPrefs.GetInt("RowPowerUp") + num);
                GameControll.instance.rowPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "PLANE_X" + num);
                break;
            case 3:
                PlayerPrefs.SetInt("ColPowerUp", PlayerPrefs.GetInt("ColPowerUp") + num);
                GameControll.instance.colPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "HAMMER_X" + num);

                break;
            case 4:
                PlayerPrefs.SetInt("AreaPowerUp", PlayerPrefs.GetInt("AreaPowerUp") + num);
                GameControll.instance.areaPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "TNT_X" + num);

                break;
            case 5:
                PlayerPrefs.SetInt("ColorPowerUp", PlayerPrefs.GetInt("ColorPowerUp") + num);
                GameControll.instance.colorPUCounter += num;
                GameControll.instance.GA_extraPowerUp(actualPUCost, "MEGAPHONE_X" + num);
                break;
            default:
                PlayerPrefs.SetInt("coins", GameControll.instance.actualCoins + 10);
                break;
        }

    }

    /// <summary>
    /// Sets the stock for the id to exactly 1 in both PlayerPrefs and GameControll, replacing any
    /// count; unknown ids change nothing.
    /// </summary>
    public void forceThreePowerUps(int idPU) {
        int powerUpCant = 1;
        switch (idPU) {
            case 1:
                PlayerPrefs.SetInt("BlockPowerUp", powerUpCant);
                GameControll.instance.blockPUCounter = powerUpCant;
                break;
            case 2:
                PlayerPrefs.SetInt("RowPowerUp", powerUpCant);
                GameControll.instance.rowPUCounter = powerUpCant;
                break;
            case 3:
                PlayerPrefs.SetInt("ColPowerUp", powerUpCant);
                GameControll.instance.colPUCounter = powerUpCant;

                break;
            case 4:
                PlayerPrefs.SetInt("AreaPowerUp", powerUpCant);
                GameControll.instance.areaPUCounter = powerUpCant;

                break;
            case 5:
                PlayerPrefs.SetInt("ColorPowerUp", powerUpCant);
                GameControll.instance.colorPUCounter = powerUpCant;

                break;
            default:

                break;

        }

    }

    /// <summary>
    /// Sets the prices and the localized title and description for a power-up id, shared by the
    /// purchase and description windows. Single and three-pack prices: id 1 is 40 and 100, ids 2
    /// and 3 are 50 and 110, ids 4 and 5 are 60 and 130. Unknown ids price both at 0 and blank the
    /// descriptions but leave the titles.
    /// </summary>
    public void setPUCost(int idPU){
        switch (idPU) {
            case 1:
                actualPUCostOne = 40;
                actualPUCost = 100;

                puDescription.text = GameControll.instance.dataBase.getInGameText("pu6");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("vacuumClnr");
                // puTitle and puDescription2 are optional, while puDescription and puTitle2 are
                // written without a check.
                if (puTitle != null) {
                    puTitle.text = GameControll.instance.dataBase.getInGameText("vacuumClnr");
                }
                if (puDescription2 != null) {
                    puDescription2.text = GameControll.instance.dataBase.getInGameText("pu6");
                }

               

                break;
            case 2:

                actualPUCostOne = 50;
                actualPUCost = 110;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu2");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("r_plane");
                if (puTitle != null) {
                    puTitle.text = GameControll.instance.dataBase.getInGameText("r_plane");
                }
                if (puDescription2 != null) {
                    puDescription2.text = GameControll.instance.dataBase.getInGameText("pu2");
                }
                break;
            case 3:
                actualPUCostOne = 50;
                actualPUCost = 110;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu3");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("namedrill");
                if (puTitle != null) {
                    puTitle.text = GameControll.instance.dataBase.getInGameText("namedrill");
                }
                if (puDescription2 != null) {
                    puDescription2.text = GameControll.instance.dataBase.getInGameText("pu3");
                }
                break;
            case 4:
                actualPUCostOne = 60;
                actualPUCost = 130;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu4");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("nameTNT");
                if (puTitle != null) {
                    puTitle.text = GameControll.instance.dataBase.getInGameText("nameTNT");
                }
                if (puDescription2 != null) {
                    puDescription2.text = GameControll.instance.dataBase.getInGameText("pu4");
                }
                break;
            case 5:
                actualPUCostOne = 60;
                actualPUCost = 130;
                puDescription.text = GameControll.instance.dataBase.getInGameText("pu5");
                puTitle2.text = GameControll.instance.dataBase.getInGameText("unicorn");
                if (puTitle != null) {
                    puTitle.text = GameControll.instance.dataBase.getInGameText("unicorn");
                }
                if (puDescription2 != null) {
                    puDescription2.text = GameControll.instance.dataBase.getInGameText("pu5");
                }
                break;
            default:
                actualPUCostOne = 0;
                actualPUCost = 0;
                puDescription.text = "";
                if (puDescription2 != null) {
                    puDescription2.text = "";
                }
                break;
                

        }

        newPUCostOne.text = "" + actualPUCostOne;
        newPUCost.text = "" + actualPUCost;

    }

    /// <summary>
    /// A valid flash sale shows its own window in place of the regular shop and its promo timers.
    /// </summary>
    public void requestShop() {
        
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.enterStore, GameControll.instance.soundControll.transform.position);
        shopWindow.gameObject.SetActive(true);
        if (GameControll.instance.isValidFlashSale()) {
            flashSale.GetComponent<WindowAnimation>().ShowWindow();
        }
        else {
            shopWindow.GetComponent<WindowAnimation>().ShowWindow();
            shopWindow.GetComponent<SetPromos>().setTimersPromos();
        }

    }

    /// <summary>
    /// Refreshes all three coin labels from PlayerPrefs, since a shop purchase may have changed the
    /// balance, and reloads the tower's bought power-ups.
    /// </summary>
    public void hideShop() {

        GameControll.instance.actualCoins = PlayerPrefs.GetInt("coins");
        actualCoinsLabel.text = "" + GameControll.instance.actualCoins;
        actualCoinsPULabel.text = "" + GameControll.instance.actualCoins;
        actualBoosterCoinsLabel.text = "" + GameControll.instance.actualCoins;
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.closeWindow, GameControll.instance.soundControll.transform.position);
        GameControll.instance.towerControll.loadInitialBuyPowerUps();
    }
    public void hideShopDelayed() {
        StartCoroutine(hideShopDelayedCoroutine());
    }

    IEnumerator hideShopDelayedCoroutine() {
        yield return new WaitForSeconds(1f);
        hideShop();
    }

    /// <summary>
    /// Leaves the five buttons visible but not tappable; disablePUPanels below slides the bar away
    /// and hides them.
    /// </summary>
    public void disablePowerUps() {
        GameControll.instance.cameraControll.gameHuds.areaPUButton.interactable = false;
        GameControll.instance.cameraControll.gameHuds.colorPUButton.interactable = false;
        GameControll.instance.cameraControll.gameHuds.colPUButton.interactable = false;
        GameControll.instance.cameraControll.gameHuds.rowPUButton.interactable = false;
        GameControll.instance.cameraControll.gameHuds.blockPUButton.interactable = false;
    }

    public void disablePUPanels() {
        GameControll.instance.cameraControll.gameHuds.PUWindowV.DOLocalMoveY(-600, 1);

        GameControll.instance.cameraControll.gameHuds.areaPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.colorPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.colPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.rowPUButton.gameObject.SetActive(false);
        GameControll.instance.cameraControll.gameHuds.blockPUButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Slides the stats bar up and the power-up bar down by 600 units over 1 s, and turns off the
    /// tower's condition limbs.
    /// </summary>
    public void hidePUPanels() {
        GameControll.instance.cameraControll.gameHuds.statsWindow.DOLocalMoveY(600, 1);
        GameControll.instance.cameraControll.gameHuds.PUWindowV.DOLocalMoveY(-600, 1);
        GameControll.instance.towerControll.disableConditionLimbs();
    }

    /// <summary>
    /// In endless mode these show the reward image; showVoodies changes nothing in either mode.
    /// </summary>
    public void showBbomb() {
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }


    }
    public void showPool8() {
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }


    }
    public void showVoodieBallon() {
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }


    }
    public void showVoodies() {
        if (GameControll.instance.arcadeMode > 0) {
        }


    }
    public void showBrokenHart() {
        if (GameControll.instance.arcadeMode > 0) {
            EndlessRewardImg.gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Scales the game logo in (0.5 on extra-large devices, 0.7 otherwise) and plays the blast
    /// sound. 0.25 s later come the voice and the effect at the slow power's instance, and the logo
    /// shrinks away after 2 s in total.
    /// </summary>
    public void doWoolyBlast() {
        StartCoroutine(doWoolyBlastCoroutine());
    }

    IEnumerator doWoolyBlastCoroutine() {



        if (GameControll.instance.extraLargeDevice) {
            gameLogo.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).SetEase(Ease.OutBounce, 1f, -1f);
        }
        else {
            gameLogo.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetEase(Ease.OutBounce, 1f, -1f);
        }


        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.doWoolyBlast, GameControll.instance.soundControll.transform.position);
        yield return new WaitForSeconds(0.25f);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.voiceWoolyBlast, GameControll.instance.soundControll.transform.position);
        Instantiate(GameControll.instance.vfxControll.doWoolyBlast, GameControll.instance.cameraControll.slowIstance.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1.75f);
        gameLogo.DOScale(new Vector3(0, 0, 0), 1f).SetEase(Ease.InElastic, 1f, -1f);

    }

    /*sounds*/
    public void playSoundCoins() {
        GameControll.instance.soundControll.playBuyItem();
    }

    /// <summary>
    /// Swaps the moves counter for the infinity icon. In endless mode it also shows the reward
    /// counters and switches the objective text.
    /// </summary>
    public void disableMovesLabel() {
        
        timeText.gameObject.SetActive(false);
        infinite.gameObject.SetActive(true);
        if (GameControll.instance.arcadeMode > 0) {
            rewardHintHud.gameObject.SetActive(true);
            rewardHintWindow.gameObject.SetActive(true);
            objectivesLabel.text = GameControll.instance.dataBase.getInGameText("endlessObjective");
            rewardHintHudTitle.text = GameControll.instance.dataBase.getInGameText("c_Coins");
        }
    }

    /// <summary>
    /// Turns the result window into the endless layout: every regular button and the share options
    /// off, the keep-playing message and the claim-or-double choice on.
    /// </summary>
    public void endlessWindowSetUp(){
        fbOptions.gameObject.SetActive(false);
        repeatButon.gameObject.SetActive(false);
        exitButon.gameObject.SetActive(false);
        closeButon.gameObject.SetActive(false);
        unpauseButon.gameObject.SetActive(false);
        messageText.text = GameControll.instance.dataBase.getInGameText("keepEndless");
        claimDoubleOptions.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the next video close as a double-reward payout and starts the ad, swapping the double
    /// choice for the plain claim options.
    /// </summary>
    public void getDoubleReward() {
        claimDoubleOptions.gameObject.SetActive(false);
        claimOptions.gameObject.SetActive(true);
        doubleRewardVideo = true;
        ShowAd();
    }

    bool doubleRewardVideo = false;

    /// <summary>
    /// Credits lastGoldCounter coins a second time at once, then counts the gold label up by one
    /// every 0.25 s for that many steps. Example: 3 coins earned, so 3 more are stored and the
    /// label shows 4, 5, 6.
    /// </summary>
    public void doubleEndlessCoins() {

        int actualCoins = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", actualCoins + lastGoldCounter);
        StartCoroutine(doubleEndlessCoinsCoroutine(lastGoldCounter));
    }
    /// <summary>
    /// Each step starts a fresh coroutine with one less to add, stopping at zero.
    /// </summary>
    IEnumerator doubleEndlessCoinsCoroutine(int coinsToAdd) {
        yield return new WaitForSeconds(0.25f);
        if (coinsToAdd > 0) {
            rewardResultGoldHintImage.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.25f, 10, 1);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.rewardDestroy, GameControll.instance.soundControll.transform.position);
            lastGoldCounter++;
            rewardResultGoldHintLabel.text = "" + lastGoldCounter;
            StartCoroutine(doubleEndlessCoinsCoroutine(coinsToAdd - 1));
        }
    }


    /// <summary>
    /// The labels follow every call, but the delayed punch starts only when the previous one has
    /// finished, so a burst of rewards gives a single pulse.
    /// </summary>
    public void updateRewardCounter() {
        rewardHintHudLabel.text = "" + rewardCounter;
        rewardHintWindowLabel.text = "" + rewardCounter;
        if (rewardAnimCoolDown) {
            rewardAnimCoolDown = false;
            rewardHintHudImage.gameObject.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.33f, 10, 1).SetDelay(1f).OnComplete(rewardAnimComplete);
        }
    }

    public void rewardAnimComplete() {
        rewardAnimCoolDown = true;
    }


    /// <summary>
    /// Stores the endless coins at once, at one coin per five rewards rounded up, so 12 rewards
    /// give ceil(2.4) = 3. The coroutine then plays the same conversion on the labels.
    /// </summary>
    public void calcGoldCoins() {
        rewardHintWindow.gameObject.SetActive(false);
        rewardResultHint.gameObject.SetActive(true);
        rewardResultSilverHintLabel.text = "" + rewardCounter;
       

        objectivesLabel.text = GameControll.instance.dataBase.getInGameText("yourReward");

        int actualCoins = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", actualCoins + Mathf.CeilToInt(rewardCounter / 5f));

        StartCoroutine(calcGoldCoinsCoroutine());
    }

    /// <summary>
    /// goldTransfer is the number of rewards converted so far; goldCounter is the whole coins
    /// reached, goldTransfer / 5 truncated.
    /// </summary>
    int goldTransfer = 0;

    int goldCounter = 0;
    /// <summary>
    /// Coin total shown on the gold label; doubleEndlessCoins also reads it as the amount to pay
    /// again.
    /// </summary>
    int lastGoldCounter = 0;
    /// <summary>
    /// Moves one reward from the silver label to gold every 0.1 s, restarting itself until
    /// rewardCounter reaches zero. goldCounter truncates, so a leftover partial batch adds one coin
    /// at the end, matching the rounding up in calcGoldCoins. Example: 12 rewards reach goldCounter
    /// 2 with remainder 2, so the label ends at 3.
    /// </summary>
    IEnumerator calcGoldCoinsCoroutine() {
       
        // goldTransfer is still zero only on the first step, so only that step waits the extra
        // second.
        if (goldTransfer == 0) {
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(0.1f);
        if (rewardCounter > 0) {
            rewardCounter--;
            goldTransfer++;
            rewardResultSilverHintLabel.text = "" + rewardCounter;
            goldCounter = (int)(goldTransfer / 5f);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.coinSounds[0], GameControll.instance.soundControll.transform.position);
        }

        // The gold icon punches and the sound plays only when a new whole coin is reached, once
        // per five rewards.
        if (goldCounter > lastGoldCounter) {
            rewardResultGoldHintImage.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 10, 1);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.rewardDestroy, GameControll.instance.soundControll.transform.position);
            lastGoldCounter = goldCounter;
            rewardResultGoldHintLabel.text = "" + lastGoldCounter;
        }

        if (rewardCounter > 0) {

            StartCoroutine(calcGoldCoinsCoroutine());
        }
        else {
            if(goldTransfer>0 && (goldTransfer % 5) > 0) {
                lastGoldCounter++;
                rewardResultGoldHintLabel.text = "" + lastGoldCounter;
            }
            

            yield return new WaitForSeconds(0.45f);
            rewardResultSilverHintImage.transform.DOScale(new Vector3(0f, 0f, 0f), 0.33f);
            rewardResultGoldHintImage.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.4f);

            // The tiger voice depends on the coin total, in four bands: none, 1 to 6, 7 to 12, or
            // more.
            if (lastGoldCounter <= 0) {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[14], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            }
            else {
                switch (lastGoldCounter) {

                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[10], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);

                        break;
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[5], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
                        break;
                    default:
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[2], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
                        break;
                }
            }

        }
    }

    int starCounter = 0;
    /// <summary>
    /// Sends the star effect toward the next slot on the star bar and lights the slots it has
    /// passed. The first call targets slot 1 and activates the effect. Later calls light the
    /// earlier slot and retarget only if the curve is not playing. If the effect object is already
    /// active, the slots up to the current one are lit directly, so fast consecutive stars still
    /// end lit.
    /// </summary>
    public void enableStarFX() {

        CurveAnimation curveAnimation = starFX.gameObject.GetComponent<CurveAnimation>();
        switch (starCounter) {
            case 0:
                curveAnimation.finalPosGO = starSlider1.gameObject;
                break;
            case 1:
                starSlider1.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                if (!curveAnimation.IsPlaying)
                    curveAnimation.finalPosGO = starSlider2.gameObject;
                break;
            case 2:
                starSlider2.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                if (!curveAnimation.IsPlaying)
                    curveAnimation.finalPosGO = starSlider3.gameObject;
                break;
        }

        if (!starFX.gameObject.activeSelf) {
            starFX.gameObject.SetActive(true);
        }
        else {
            switch (starCounter) {
                case 0:
                    starSlider1.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;
                case 1:
                    starSlider1.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    starSlider2.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;
                case 2:
                    starSlider2.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    starSlider3.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
                    break;


            }
        }
        starCounter++;
    }

    /// <summary>
    /// Lights all three slots at once, regardless of starCounter.
    /// </summary>
    public void fillStars() {
        starSlider1.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
        starSlider2.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
        starSlider3.material = starFX.gameObject.GetComponent<PickupStarAnimation>().activatedStarMaterial;
    }


    public void disableStarFX() {
        starFX.gameObject.SetActive(false);
    }



    /// <summary>
    /// Builds the list of free power-ups and boosters for this level and shows it. After 2.5 s it
    /// hides the list and marks the infinite slots on the camera controller.
    /// </summary>
    public void showInfinitePUs() {
        setInfinitePowerUps();
        infinitePowerUps.gameObject.SetActive(true);

        StartCoroutine(consumePowerUpsCoroutine());
    }

    IEnumerator consumePowerUpsCoroutine() {
        GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[7], GameControll.instance.soundControll.tigerVolumen);
        yield return new WaitForSeconds(1.0f);
        infinitePowerUps.PutAway();
        yield return new WaitForSeconds(1.5f);
        infinitePowerUps.gameObject.SetActive(false);

        increaseInfinitePowerUpCounterOnUI();
    }


    /// <summary>
    /// Counts the entries in a first pass and fills the array in a second, so the conditions of
    /// both passes must stay identical or the fill runs past the array. A power-up counts when its
    /// infinite flag is set or its tutorial level equals maxLevel. The order is wand, plane,
    /// hammer, TNT, unicorn, then boosters 1 to 3.
    /// </summary>
    public void setInfinitePowerUps() {
        int numberOfActivePUs = 0;

        if (GameControll.instance.infiniteWandOnLevel || GameControll.instance.tutorialWandOnLevel == GameControll.instance.maxLevel) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.infinitePlaneOnLevel || GameControll.instance.tutorialPlaneOnLevel == GameControll.instance.maxLevel) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.infiniteHammerOnLevel || GameControll.instance.tutorialHammerOnLevel == GameControll.instance.maxLevel) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.infiniteTNTOnLevel || GameControll.instance.tutorialTNTOnLevel == GameControll.instance.maxLevel) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.infiniteUnicornOnLevel || GameControll.instance.tutorialUnicornOnLevel == GameControll.instance.maxLevel) {
            numberOfActivePUs++;
        }

        if (GameControll.instance.initialBooster1) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.initialBooster2) {
            numberOfActivePUs++;
        }
        if (GameControll.instance.initialBooster3) {
            numberOfActivePUs++;
        }


        infinitePowerUps.types = new GiftsManager.TypeOfPresent[numberOfActivePUs];

        int counterForInfinitePUs = 0;
        if (GameControll.instance.infiniteWandOnLevel || GameControll.instance.tutorialWandOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.Varita;
            counterForInfinitePUs++;
        }

        if (GameControll.instance.infinitePlaneOnLevel || GameControll.instance.tutorialPlaneOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.Avion;
            counterForInfinitePUs++;
        }

        if (GameControll.instance.infiniteHammerOnLevel || GameControll.instance.tutorialHammerOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.Taladro;
            counterForInfinitePUs++;
        }

        if (GameControll.instance.infiniteTNTOnLevel || GameControll.instance.tutorialTNTOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.TNT;
            counterForInfinitePUs++;
        }

        if (GameControll.instance.infiniteUnicornOnLevel || GameControll.instance.tutorialUnicornOnLevel == GameControll.instance.maxLevel) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.Unicornio;
            counterForInfinitePUs++;
        }

        // Each initial booster is cleared as it is added, so it is granted only once.
        if (GameControll.instance.initialBooster1) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.FlechasBombas;
            GameControll.instance.initialBooster1 = false;
            counterForInfinitePUs++;
        }
        if (GameControll.instance.initialBooster2) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.CincoMovimientos;
            GameControll.instance.initialBooster2 = false;

            counterForInfinitePUs++;
        }
        if (GameControll.instance.initialBooster3) {
            infinitePowerUps.types[counterForInfinitePUs] = GiftsManager.TypeOfPresent.Escudo;
            GameControll.instance.initialBooster3 = false;
            counterForInfinitePUs++;
        }
    }

    /// <summary>
    /// Only the infinite flags set the slots, indices 0 to 4 in the same power-up order;
    /// tutorial-level matches do not.
    /// </summary>
    public void increaseInfinitePowerUpCounterOnUI() {
        if (GameControll.instance.infiniteWandOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[0] = 1;
        }
        if (GameControll.instance.infinitePlaneOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[1] = 1;
        }

        if (GameControll.instance.infiniteHammerOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[2] = 1;
        }
        if (GameControll.instance.infiniteTNTOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[3] = 1;
        }
        if (GameControll.instance.infiniteUnicornOnLevel) {
            GameControll.instance.cameraControll.extraInfinitePowCounter[4] = 1;
        }
    }




    public void showTapToSkipEnding() {
        skipButton.SetActive(true);
        tapToSkipTxt.text = GameControll.instance.dataBase.getInGameText("tapSkip");
    }

    /// <summary>
    /// Skips only when skipEndingSecuenceFlag was already true on entry and the celebration has not
    /// been skipped yet. The call always sets that flag afterwards, so when it starts false, the
    /// first tap only arms it and a later tap skips. A skip disables the button and restarts
    /// divideTimeForWinSecuence, which now takes the short branch.
    /// </summary>
    public void skipEnding() {
        if (GameControll.instance.towerControll.skipEndingSecuenceFlag && !GameControll.instance.towerControll.skipEndingCelebrationFlag) {
            GameControll.instance.towerControll.skipEndingCelebrationFlag = true;
            skipButton.GetComponent<Button>().interactable = false;
            StartCoroutine(divideTimeForWinSecuence());
            tapToSkipTxt.text = "";
        }

        GameControll.instance.towerControll.skipEndingSecuenceFlag = true;
        tapToSkipTxt.text = "";

    }
}
