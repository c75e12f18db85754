/*
 * Gathers saved settings and progress into one scene-wide instance when it wakes. Preferences come
 * from PlayerPrefs and the highest level comes from SqlQuery. The level's game mode and tower
 * health come from DataBase once it has loaded the level. Other controllers read and set the
 * shared level state, such as the power-up execute flags, through the static instance. The sound
 * and music switches write PlayerPrefs, so the next Awake reads them back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the state of the level being played and the references to the level's controllers.
/// Awake reads what the other screens saved, then the level's data from DataBase.
/// </summary>
public partial class GameControll : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so code that reads it before this object wakes finds null, and a second
    /// GameControll that wakes later replaces it.
    /// </summary>
    public static GameControll instance;

    [Header("References:")]
    public DataBase dataBase;
    public CameraControll cameraControll;
    public SoundControll soundControll;
    public TowerControll towerControll;
    public VFXControll vfxControll;

    [Space(10)]
    [Header("Player:")]
    public bool allowDataCollection = false;
    public int level = 1;
    public int maxLevel = 1;
    // Greater than zero on endless levels (10000 and above).
    public int arcadeMode = 0;
    public TGame.mode typeGameplay = TGame.mode.NORMAL;
    public bool gameSound = true;
    public int actualCoins = 0;
    public string coin = "";
    public bool extraLargeDevice = false;
    public List<int> avaibleCats = new List<int>();

    [Space(10)]
    [Header("Level state:")]
    public bool gameStarted = false;
    public bool stop = false;
    public bool winSecuenceFire = false;
    public bool shareFlag = false;
    public int stars = 0;
    public int winChars = 0;
    public int towerHealt = 10;

    [Space(10)]
    [Header("Power ups:")]
    public int blockPUCounter = 0;
    public int rowPUCounter = 0;
    public int colPUCounter = 0;
    public int areaPUCounter = 0;
    public int colorPUCounter = 0;

    public bool executeBlockPU = false;
    public bool executeRowPU = false;
    public bool executeColPU = false;
    public bool executeAreaPU = false;
    public bool executeColorPU = false;

    public bool infiniteWandOnLevel = false;
    public bool infinitePlaneOnLevel = false;
    public bool infiniteHammerOnLevel = false;
    public bool infiniteTNTOnLevel = false;
    public bool infiniteUnicornOnLevel = false;

    public int tutorialWandOnLevel = 0;
    public int tutorialPlaneOnLevel = 0;
    public int tutorialHammerOnLevel = 0;
    public int tutorialTNTOnLevel = 0;
    public int tutorialUnicornOnLevel = 0;

    public bool initialBooster1 = false;
    public bool initialBooster2 = false;
    public bool initialBooster3 = false;

    [Space(10)]
    [Header("Shop prices:")]
    public float pack1cost;
    public float pack2cost;
    public float pack3cost;
    public float pack4cost;
    public float pack5cost;
    public float pack6cost;
    public float pack7cost;
    public float pack8cost;
    public float pack9cost;
    public float pack10cost;
    public float pack11cost;
    public float pack12cost;
    public float pack13cost;
    public float pack14cost;
    public float pack15cost;
    public float pack16cost;
    public float pack17cost;
    public float pack18cost;

    void Awake() {
        instance = this;

        // PlayerPrefs.GetInt gives 0 for a key never saved, so data collection stays off until a 1
        // is stored.
        allowDataCollection = PlayerPrefs.GetInt("allowDataCollection") == 1;
        // A missing key gives level 1.
        level = PlayerPrefs.GetInt("levelPlayed", 1);
        // For example, level 10003 gives arcadeMode 1 and level 9999 gives 0.
        arcadeMode = level >= 10000 ? 1 : 0;
        maxLevel = SqlQuery.getMaxLevel();

        // Each counter is 0 when its key was never saved.
        blockPUCounter = PlayerPrefs.GetInt("BlockPowerUp");
        rowPUCounter = PlayerPrefs.GetInt("RowPowerUp");
        colPUCounter = PlayerPrefs.GetInt("ColPowerUp");
        areaPUCounter = PlayerPrefs.GetInt("AreaPowerUp");
        colorPUCounter = PlayerPrefs.GetInt("ColorPowerUp");

        // A missing SoundOff key reads as 0, so sound starts on; only a stored 1 turns it off.
        gameSound = PlayerPrefs.GetInt("SoundOff") != 1;
        actualCoins = PlayerPrefs.GetInt("coins");

        // dataBase has to be assigned before Awake runs, or this call throws; gameMode and
        // towerHealt are copied only after loadLevel has run for this level.
        dataBase.loadLevel(level);
        typeGameplay = dataBase.gameMode;
        towerHealt = dataBase.towerHealt;
    }

    /// <summary>
    /// Stores the choice for later runs as well as this one; disableSound writes the 1 that Awake
    /// turns into gameSound false.
    /// </summary>
    public void enableSound() {
        PlayerPrefs.SetInt("SoundOff", 0);
        gameSound = true;
        Debug.Log("Sound on");
    }

    public void disableSound() {
        PlayerPrefs.SetInt("SoundOff", 1);
        gameSound = false;
        Debug.Log("Sound off");
    }

    /// <summary>
    /// Music keeps no field here: only the MusicOff preference changes.
    /// </summary>
    public void enableMusic() {
        PlayerPrefs.SetInt("MusicOff", 0);
        Debug.Log("Music on");
    }

    public void disableMusic() {
        PlayerPrefs.SetInt("MusicOff", 1);
        Debug.Log("Music off");
    }

    /// <summary>
    /// Purchases recorded by GA_moneyPurchase, on this and earlier runs.
    /// </summary>
    public int getPurchasesCount() {
        // Gives 0 when no purchase count was ever stored.
        return PlayerPrefs.GetInt("PurchasesCount");
    }
}
