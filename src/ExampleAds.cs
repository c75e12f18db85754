/*
 * Drives ads from game code. It registers itself with MarReceive as the ADListener, asks
 * MarReceive to load and show ads, and uses the load callbacks to track whether an interstitial
 * and a rewarded video are ready. A show request reaches Android only when the matching flag is
 * set; otherwise it starts a load. Reward outcomes go to the VideoAd on the scene object named
 * VideoAdButton.
 */
using UnityEngine;

public class ExampleAds : ADListener
{
    // Use this for initialization
    void Start()
    {
        // A second copy, such as one in a reloaded scene, removes its whole object, so only the
        // first copy stays registered.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;

        // Registration comes first, so the results of the two loads below have a listener to
        // reach.
        MarReceive.GetInstance().initADListener(this);
        LoadReward();
        Loadinter();

    }
    /// <summary>
    /// IntersonLoaded sets isLoadinter, and IntersonClosed or IntersonFailed clear it.
    /// RewardVideoonLoaded sets isLoadReward, and RewardVideoonClosed clears it.
    /// </summary>
    private bool isLoadinter;
    private bool isLoadReward;
    //static变量：先给其赋值一个null，返回的是自身类型的对象　　
    public static ExampleAds instance;

    public static ExampleAds GetInstance()
    {

        if (instance == null)
        {
            // An existing object named ExampleAds is preferred. A new one runs Awake at once and
            // Start later, and Start is what registers it with MarReceive.
            instance = GameObject.Find("ExampleAds")?.GetComponent<ExampleAds>();
            if (instance == null)
            {
                instance = new GameObject("ExampleAds").AddComponent<ExampleAds>();
            }
            UnityEngine.Debug.Log(instance.name);
        }
        return instance;
    }
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// 展示横幅
    /// </summary>
    public void ShowBanner()
    {
        MarReceive.GetInstance().ShowBanner();
    }


    /// <summary>
    /// 展示视频
    /// </summary>
    public void ShowReward()
    {

        // When no video is ready, the call only starts a load, so that tap shows nothing until
        // RewardVideoonLoaded sets the flag.
        if (isLoadReward)
        {
            MarReceive.GetInstance().ShowReward();
        }
        else
        {
            LoadReward();
        }
    }
    /// <summary>
    /// 关卡成功插屏
    /// </summary>
    public void LevelShowinter()
    {
       
        // GetInt returns 0 when the key is absent. With a stored 3, the counter resets to 0 and
        // Showinter runs; stored values 0 to 2 do nothing.
        if (PlayerPrefs.GetInt("Loadinter") > 2)
        {
            PlayerPrefs.SetInt("Loadinter", 0);
            Showinter();
        }
    }



    /// <summary>
    /// 展示插屏
    /// 非激励视频
    /// </summary>
    public void Showinter()
    {
        UnityEngine.Debug.Log("展示插屏");
        if (isLoadinter)
        {
            MarReceive.GetInstance().ShowInters();
        }
        else
        {
            Loadinter();

        }
    }

    /// <summary>
    /// 展示开屏
    /// </summary>
    public void ShowSplash()
    {

        MarReceive.GetInstance().ShowSplash();
    }
    /// <summary>
    /// 加载插屏
    /// </summary>
    public void Loadinter()
    {
        UnityEngine.Debug.Log("加载插屏");
        MarReceive.GetInstance().LoadInters();
    }
    /// <summary>
    /// 加载视频
    /// </summary>
    public void LoadReward()
    {
        UnityEngine.Debug.Log("加载视频");
        MarReceive.GetInstance().LoadReward();
    }

    public override void BannerFail()
    {
    }

    public override void BanneronClicked()
    {
    }

    public override void BanneronClosed()
    {
    }

    public override void BannerOnLoad()
    {
    }

    public override void BanneronShow()
    {
    }

    public override void BanneroonSkip()
    {
    }

    public override void IntersonClicked()
    {
    }

    public override void IntersonClosed()
    {
        // No reload starts here, unlike in RewardVideoonClosed, so the next Showinter call starts
        // one and shows nothing.
        isLoadinter = false;
    }

    public override void IntersonFailed()
    {
        isLoadinter = false;
    }

    public override void IntersonLoaded()
    {
        isLoadinter = true;
    }

    public override void IntersonShow()
    {
    }

    public override void IntersonSkip()
    {
    }

    public override void RewardVideoonClicked()
    {
    }
    public override void RewardVideoonClosed()
    {

        UnityEngine.Debug.Log("RewardVideoonClosed回调调用");
        // Each loaded video is shown once. The next load starts as soon as a video closes, so a
        // later ShowReward finds one ready.
        isLoadReward = false;
        LoadReward();
    }

    public override void RewardVideoonFailed()
    {
        UnityEngine.Debug.Log("RewardVideoonFailed回调调用");
        // A scene object named "VideoAdButton" hears of it, if there is one. Passing false tells
        // its VideoAd that no reward is due.
        if (GameObject.Find("VideoAdButton")?.GetComponent<VideoAd>())
        {
            GameObject.Find("VideoAdButton").GetComponent<VideoAd>().U8ShowAd(false);
        }
        // isLoadReward is left as it was, and a new load is requested at once.
        LoadReward();
    }

    public override void RewardVideoonLoaded()
    {
        isLoadReward = true;
    }

    public override void RewardVideoonReward()
    {
        // Passing true tells that VideoAd the reward is due.
        if (GameObject.Find("VideoAdButton").GetComponent<VideoAd>())
        {
            GameObject.Find("VideoAdButton").GetComponent<VideoAd>().U8ShowAd(true);
        }
    }

    public override void RewardVideoonShow()
    {
    }

    public override void RewardVideoonSkip()
    {
        // A skipped video is treated like a failure: the VideoAd hears false and no reward is due.
        if (GameObject.Find("VideoAdButton").GetComponent<VideoAd>())
        {
            GameObject.Find("VideoAdButton").GetComponent<VideoAd>().U8ShowAd(false);
        }
    }

    public override void SplashonClicked()
    {
    }

    public override void SplashonClosed()
    {
    }

    public override void SplashonFailed()
    {
    }

    public override void SplashonLoaded()
    {
    }

    public override void SplashonShow()
    {
    }

    public override void SplashonSkip()
    {
    }
}
