/*
 * Bridges Unity and the Android side of the SDK. Outgoing requests (login, pay, gift codes, ads,
 * exit, game data query) all go through SendMessageToAndroid as a SendAndroid code plus a string,
 * which becomes a method call on the current Android activity. Incoming events arrive as JSON at
 * recieveMessageFromAndroid. Dowork routes them by FromAndroid code to the LoginListener,
 * ADListener, PayListener or GiftListener registered through the init methods. A single instance,
 * named MarReceive and kept across scene loads, is reached through GetInstance. Pay and gift
 * results can also be passed to C# event subscribers.
 */
using LitJson;
using UnityEngine;

public class MarReceive : MonoBehaviour
{

    /// <summary>
    /// This is cached the first time Result runs, from the object named Launch, which must exist at
    /// that point for the lookup to succeed.
    /// </summary>
    private GameData gameData;

    public bool isLogin = false;//登陆状态（是否已经登陆成功）
                                    /*
                                     * 初始化静态实例
                                     */
    public static MarReceive instance;//静态变量，用于储存自身MarReceive实例


    public static MarReceive GetInstance()
    {

        if (instance == null)
        {
            // An object named MarReceive is found before a new one is created. Awake renames every
            // instance to that name, so an instance placed in a scene is found too.
            instance = GameObject.Find("MarReceive")?.GetComponent<MarReceive>();
            if (instance == null)
            {
                instance = new GameObject("MarReceive").AddComponent<MarReceive>();
            }
        }
        return instance;
    }
   

    //自定义充值回调事件
    public delegate void OnPayCallback(int result, string goodsID, string orderId);
    /// <summary>
    /// Result raises this after GameData has been told of the goods. Because it is invoked through
    /// ?., no subscriber is required.
    /// </summary>
    public event OnPayCallback onPayCallbackEvent;
    //维护回调接口(请勿使用)
    public delegate void OnGiftExchangeCallback(int propNumber, string propType, string msg);
    /// <summary>
    /// Raised only through U8GiftResult, which ExampleGifts calls after a successful redemption.
    /// </summary>
    public event OnGiftExchangeCallback onGiftExchangeEvent;


    //兑换后的非空回调
    private LoginListener loginListener;
    /// <summary>
    /// Like loginListener, each slot holds the last object passed to its init method. Dowork calls
    /// into the slots without null checks, so a listener must be registered before Android sends
    /// any event of its kind.
    /// </summary>
    private PayListener payListener;
    private GiftListener giftListener;
    private ADListener adListener;

    /// <summary>
    /// Calling this again replaces the earlier listener; only one listener per kind receives
    /// events.
    /// </summary>
    public void initADListener(ADListener adListener) {
       
        this.adListener= adListener;
    }
    public void initLoginListener(LoginListener loginListener)
    {
        this.loginListener = loginListener;
    }

    public void initPayListener(PayListener payListener)
    {
        this.payListener = payListener;
    }

    public void initGiftListener(GiftListener giftListener)
    {
        this.giftListener = giftListener;
    }


    private void Awake()
    {
        
        // The name is set here because GetInstance looks the object up by that name.
        gameObject.name = "MarReceive";
        // Given a component, DontDestroyOnLoad keeps its whole game object, so the bridge survives
        // scene changes.
        DontDestroyOnLoad(this);
    }
    void Start()
    {
        // Awake has already run on a duplicate, so it too was renamed and kept across loads.
        // Destroying it here leaves the first instance as the only receiver.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }


    }

    //安卓端监听消息
    public void recieveMessageFromAndroid(string data)
    {
        // data must be a JSON object with type and msg fields, for example
        // {"type":31,"msg":"..."}. type is parsed from its text, so a number or a numeric string
        // both work. msg must be a string, and for pay and redeem events that string itself holds
        // JSON.
        JsonData mData = JsonMapper.ToObject(new JsonReader(data));
        int Type=int.Parse(mData["type"].ToString());
        string msg = mData["msg"].ToString();
        Dowork(Type,msg);
    }
    //PayResult 的回调
    public void Result(int result, string goodsId,string orderId)
    {

        if (gameData == null)
        {
            gameData = GameObject.Find("Launch").GetComponent<GameData>();

        }
        // GameData is told of the goods before any event subscriber runs.
        gameData.responceData(goodsId);
        onPayCallbackEvent?.Invoke(result, goodsId,orderId);
    }
    //兑换返回值
    public void U8GiftResult(int propNumber, string propType, string msg)
    {
        onGiftExchangeEvent?.Invoke(propNumber, propType, msg);
    }

    /// <summary>
    /// Maps a FromAndroid code to a single listener call. Codes with no case, such as Exit or
    /// onResult, match nothing in the switch and are ignored.
    /// </summary>
    public void Dowork(int Type,string msg)
    {
        switch (Type)
        {
            // The four login cases call only loginListener and ignore msg.
            case FromAndroid.InitSDKSuccessful:
                UnityEngine.Debug.Log("Unity InitSDKSuccessful ================================= MSRSDK =============================== 调用成功");
                //调用sdk初始化成功回调
                loginListener.InitSDKSuccessful();
                break;
            //初始化失败回调
            case FromAndroid.InitSDKFail:
                UnityEngine.Debug.Log("Unity InitSDKFail ================================= MSRSDK =============================== 调用失败");
                loginListener.InitSDKFail();
                break;
            //登陆第三方成功的回调
            case FromAndroid.LoginSuccess:
                UnityEngine.Debug.Log("Unity LoginSuccess=================================MSRSDK===============================调用成功");
                //调用登陆按钮成功回调
                loginListener.LoginSuccess();
                break;
            //登陆第三方失败的回调
            case FromAndroid.LoginFail:
                UnityEngine.Debug.Log("Unity LoginFail====================================MSRSDK===============================调用失败");
                //调用登陆按钮失败回调
                loginListener.LoginFail();
                break;
            //广告回调相关状
            //横幅失败
            case FromAndroid.BannerFail:
                //横幅失败回调
                adListener.BannerFail();
                break;

            //横幅广告加载成功，并展示成功
            case FromAndroid.BannerOnLoad:
                adListener.BannerOnLoad();
                break;
            //横幅展示成功
            case FromAndroid.BanneronShow:
                adListener.BanneronShow();

                break;
            //横幅被点击
            case FromAndroid.BanneronClicked:
                adListener.BanneronClicked();
                break;
        // 横幅关闭（已看完
            case FromAndroid.BanneronClosed:
                adListener.BanneronClosed();
                break;
            ///<summary>
            ///横幅跳过
            /// </summary>
            case FromAndroid.BanneroonSkip:
                adListener.BanneroonSkip();

                break;

            /// <summary>
            /// //SplashFail回调：开屏加载失败的回调
            /// </summary>
            case FromAndroid.SplashonFailed:
                adListener.SplashonFailed();
                break;
            /// <summary>
            /// SplashLoad回调：开屏广告加载成功的状态回调
            /// </summary>
            case FromAndroid.SplashonLoaded:
                adListener.SplashonLoaded();
                break;
            /// <summary>
            /// SplashShow回调：开屏广告展示成功的回调
            /// </summary>
            case FromAndroid.SplashonShow:
                adListener.SplashonShow();
                break;
            ///<summary>
            /// SplashClick回调：开屏广告点击的回调
            /// </summary>
            case FromAndroid.SplashonClicked:
                adListener.SplashonClicked();

                break;
            /// <summary>
            /// 	SplashClose回调：开屏广告关闭的回调
            /// </summary>
            case FromAndroid.SplashonClosed:
                adListener.SplashonClosed();
                break;
            /// <summary>
            /// SplashSkip回调：用户点击跳过广告的回调
            /// </summary>
            case FromAndroid.SplashonSkip:
                adListener.SplashonSkip();
                break;

            /// <summary>
            /// IntersFail回调：插屏广告加载失败的回调
            /// </summary>
            case FromAndroid.IntersonFailed:
                adListener.IntersonFailed();
                break;

            /// <summary>
            /// IntersLoad回调：插屏广告加载成功的回调
            /// </summary>

            case FromAndroid.IntersonLoaded:
               
                adListener.IntersonLoaded();
                break;
            ///<summary>
            /// IntersShow回调：插屏广告展示成功的回调
            /// </summary>
            case FromAndroid.IntersonShow:
                adListener.IntersonShow();

                break;


            /// <summary>
            /// 	IntersClick回调：插屏广告被点击的回调
            /// </summary>
            case FromAndroid.IntersonClicked:
                adListener.IntersonClicked();

                break;
            /// <summary>
            /// IntersClose回调：插屏广告关闭的回调
            /// </summary>
            case FromAndroid.IntersonClosed:
                adListener.IntersonClosed();
                break;

            /// <summary>
            /// IntersSkip回调：用户点击跳过插屏的回调
            /// </summary>
            case FromAndroid.IntersonSkip:
                adListener.IntersonSkip();

                break;

            /// <summary>
            /// RewardVideoFail回调：激励视频加载失败的回调
            /// </summary>
            case FromAndroid.RewardVideoonFailed:
                adListener.RewardVideoonFailed();
                break;
            /// <summary>
            /// RewardVideoLoad回调：激励视频加载成功的状态回调
            /// </summary>
            case FromAndroid.RewardVideoonLoaded:
                adListener.RewardVideoonLoaded();
                break;
            /// <summary>
            /// RewardVideoShow回调：激励视频展示成功的回调
            /// </summary>
            case FromAndroid.RewardVideoonShow:
                adListener.RewardVideoonShow();

                break;
            ///<summary>
            /// 	RewardVideoShow回调：激励视频被点击的回调
            /// </summary>
            case FromAndroid.RewardVideoonClicked:
                adListener.RewardVideoonClicked();

                break;
            /// <summary>
            /// RewardVideoClose回调：激励视频关闭的回调
            /// </summary>
            case FromAndroid.RewardVideoonClosed:
                adListener.RewardVideoonClosed();
                break;
            /// <summary>
            /// RewardVideoSkip	回调：用户点击激励视频跳过按钮的回调
            /// </summary>
            case FromAndroid.RewardVideoonSkip:
                adListener.RewardVideoonSkip();
                break;
            /// <summary>
            /// RewardVideoReward回调：激励视频发放奖励回调
            /// </summary>
            case FromAndroid.RewardVideoonReward:
                adListener.RewardVideoonReward();
                break;



            /// <summary>
            /// 支付回调
            /// </summary>
            case FromAndroid.PayResult:

                // msg holds JSON such as {"payResult":0,"productId":"p1","orderId":"o1"}.
                // payResult is parsed from its text, so a number or a numeric string both work.
                JsonData jsonData = JsonMapper.ToObject(new JsonReader(msg));
                int result = int.Parse(jsonData["payResult"].ToString());
                string productId = jsonData["productId"].ToString();
                string orderId= jsonData["orderId"].ToString();
     
                // Only payListener hears this; Dowork itself never calls Result.
                payListener.PayResult(result, productId,orderId);
                break;


            /// <summary>
            /// 兑换成功回调
            /// </summary>

            case FromAndroid.onRedeemResult:

                JsonData gift = JsonMapper.ToObject(new JsonReader(msg));
                // propNumber is cast straight from JsonData, so it must be a JSON integer, not a
                // string. ExampleGifts counts a value above 0 as success.
                int propNumber = (int)gift["propNumber"];
                string propType = gift["propType"].ToString();
                string redeemResult = gift["msg"].ToString();
               
               
                giftListener.onRedeemResult(propNumber, propType, redeemResult);
                break;



        }

    }


    /// <summary>
    /// 登录接口
    /// </summary>
    public void Login()
    {
        // Sends an empty message. The result comes back to loginListener as LoginSuccess or
        // LoginFail through Dowork.
        SendMessageToAndroid(SendAndroid.Login, "");
        UnityEngine.Debug.Log("Unity调用登录");
    }
    /***
 * 充值
 * 参数1：充值价格    ： 单位：分 100 = 1元
 * 参数2：产品ID
 * 参数3：产品名称
 * 参数4：产品描述
 */
    public void Pay(int Price, string ProductId, string ProductName, string ProductDesc)
    {
        // Builds a JSON object from the four arguments. For example, Pay(600, "p1", "Gold", "x")
        // sends {"Price":600,"ProductId":"p1","ProductName":"Gold","ProductDesc":"x"} under code
        // 2.
        JsonData userData = new JsonData();
        userData["Price"] = Price;
        userData["ProductId"] = ProductId;
        userData["ProductName"] = ProductName;
        userData["ProductDesc"] = ProductDesc;
        string userDataStr = userData.ToJson();
        SendMessageToAndroid(SendAndroid.Pay, userDataStr);
    }

    //通用方法，无需管理返回值
    public void setPropDeliveredComplete(string orderId)
    {
        UnityEngine.Debug.Log("orderId:::::" + orderId);
        // The order ID alone is the whole message, sent under code 7.
        SendMessageToAndroid(SendAndroid.payOK, orderId);
    }



    /// <summary>
    /// 兑换礼物请求
    /// </summary>
    /// <param name="msg"></param>
    public void Gift(string msg)
    {
        // The code string is sent as it is; ExampleGifts trims it first.
        SendMessageToAndroid(SendAndroid.Gift, msg);

    }
    public void ShowBanner() {

        // Banners and splash screens are shown directly, with no separate load step, unlike
        // interstitials and rewarded videos.
        SendMessageToAndroid(SendAndroid.BannerAD, "");

    }
    public void ShowSplash()
    {

        SendMessageToAndroid(SendAndroid.ShowSplash, "");


    }

 
    /// <summary>
    /// Loading and showing use separate codes, 13 and 3. ExampleAds calls LoadInters first and
    /// calls ShowInters only once IntersonLoaded has set its flag.
    /// </summary>
    public void LoadInters()
    {

        SendMessageToAndroid(SendAndroid.LoadInterVideo, "");

    }
    public void ShowInters()
    {

        SendMessageToAndroid(SendAndroid.ShowInterVideo, "");
    }


    public void LoadReward()
    {

        // The matching incoming callbacks are RewardVideoonLoaded and RewardVideoonFailed.
        SendMessageToAndroid(SendAndroid.LoadRewardvideo, "");
    }
    /// <summary>
    /// 展示视频
    /// </summary>
    /// 
    public void ShowReward()
    {

        SendMessageToAndroid(SendAndroid.ShowRewardedVideo, "");
    }

    /// <summary>
    /// 游戏退出
    /// </summary>
    public void Exit()
    {
        // Outgoing code 8, which is distinct from the incoming FromAndroid.Exit value 30.
        SendMessageToAndroid(SendAndroid.Exit, "");

       
    }


    public void queryGameData(string Url)
    {
        // The URL string is the whole message, sent under code 12.
        SendMessageToAndroid(SendAndroid.queryGameData, Url);
    }
    public bool isSupportExit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         // Unlike SendMessageToAndroid, this call waits for the bool returned by the activity's
         // isSupportExit method.
         return   jc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("isSupportExit");
    }


    /// <summary>
    /// 通往安卓端发送消息方法
    /// </summary>
    /// <param name="Type"></param>
    /// <param name="msg"></param>
    public void SendMessageToAndroid(int Type, string msg)
    {

        // Every outgoing request passes through here: the int and the string become the two
        // arguments of ReciveMessageFromUnity on the current activity. AndroidJavaClass needs the
        // Android player's Java runtime, so this works only in an Android build.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("ReciveMessageFromUnity", Type, msg);
    }

    /// <summary>
    /// 消息类型枚举类
    /// </summary>
     public class FromAndroid
    {
        /// <summary>
        /// 初始化回调：初始化成功
        /// </summary>
        public const int InitSDKSuccessful = 0;  
        /// <summary>
        /// 初始化回调：初始化失败
        /// </summary>
        public const int InitSDKFail = 1;
        /// <summary>
        /// 登录回调：登录成功
        /// </summary>
        public const int LoginSuccess = 2; 
        /// <summary>
        /// 登录回调：登录失败
        /// </summary>
        public const int LoginFail = 3;
        /// <summary>
        /// 横幅加载失败
        /// </summary>
        public const int BannerFail = 4; 
        /// <summary>
        /// 横幅广告加载成功，调用Show()展示成功的回调
        /// </summary>
        public const int BannerOnLoad = 5;

        /// <summary>
        /// 横幅展示成功
        /// </summary>
        public const int BanneronShow = 6;

        /// <summary>
        /// 横幅被点击
        /// </summary>
        public const int BanneronClicked = 7;

        ///<summary>
        // 横幅关闭（已看完
        /// </summary>
        public const int BanneronClosed = 8;

        ///<summary>
        ///横幅跳过
        ///</summary>
        public const int BanneroonSkip = 9;
        /// <summary>
        /// //SplashFail回调：开屏加载失败的回调
        /// </summary>
        public const int SplashonFailed = 10;
        /// <summary>
        /// SplashLoad回调：开屏广告加载成功的状态回调
        /// </summary>
        public const int SplashonLoaded = 11;
        /// <summary>
        /// SplashShow回调：开屏广告展示成功的回调
        /// </summary>
        public const int SplashonShow = 12;
        ///<summary>
        /// SplashClick回调：开屏广告点击的回调
        /// </summary>
        public const int SplashonClicked = 13;
        /// <summary>
        /// 	SplashClose回调：开屏广告关闭的回调
        /// </summary>
        public const int SplashonClosed =14;
        /// <summary>
        /// SplashSkip回调：用户点击跳过广告的回调
        /// </summary>
        public const int SplashonSkip = 15;

        /// <summary>
        /// IntersFail回调：插屏广告加载失败的回调
        /// </summary>
        public const int IntersonFailed = 16;
        /// <summary>
        /// IntersLoad回调：插屏广告加载成功的回调
        /// </summary>
        public const int IntersonLoaded = 17;
        ///<summary>
        /// IntersShow回调：插屏广告展示成功的回调
        /// </summary>
        public const int IntersonShow = 18;
        /// <summary>
        /// 	IntersClick回调：插屏广告被点击的回调
        /// </summary>
        public const int IntersonClicked = 19;
        /// <summary>
        /// IntersClose回调：插屏广告关闭的回调
        /// </summary>
        public const int IntersonClosed = 20;
        /// <summary>
        /// IntersSkip回调：用户点击跳过插屏的回调
        /// </summary>
        public const int IntersonSkip = 21;

        /// <summary>
        /// RewardVideoFail回调：激励视频加载失败的回调
        /// </summary>
        public const int RewardVideoonFailed = 22;
        /// <summary>
        /// RewardVideoLoad回调：激励视频加载成功的状态回调
        /// </summary>
        public const int RewardVideoonLoaded = 23;
        /// <summary>
        /// RewardVideoShow回调：激励视频展示成功的回调
        /// </summary>
        public const int RewardVideoonShow = 24;
        ///<summary>
        /// 	RewardVideoShow回调：激励视频被点击的回调
        /// </summary>
        public const int RewardVideoonClicked = 25;
        /// <summary>
        /// RewardVideoClose回调：激励视频关闭的回调
        /// </summary>
        public const int RewardVideoonClosed = 26;
        /// <summary>
        /// RewardVideoSkip	回调：用户点击激励视频跳过按钮的回调
        /// </summary>
        public const int RewardVideoonSkip = 27;
        /// <summary>
        /// RewardVideoReward回调：激励视频发放奖励回调
        /// </summary>
        public const int RewardVideoonReward = 28;

        /// <summary>
        /// Codes 0 to 28 are the login and ad events handled by Dowork. The values from here on
        /// cover exit, payment and gift results.
        /// </summary>
        public const int Exit = 30;
        /// <summary>
        /// Its msg carries the payment JSON that Dowork parses before calling payListener.
        /// </summary>
        public const int PayResult = 31;
        public const int onResourceResult = 32;
        public const int onRedeemResult = 32;
        public const int onResult = 33;
    }
    /// <summary>
    /// 发送给Android的消息类型枚举类
    /// </summary>
    
    public class SendAndroid
    {
        /// <summary>
        /// Outgoing codes have their own numbering, separate from FromAndroid values; for example,
        /// Exit is 8 here and 30 there.
        /// </summary>
        public const int Login = 1;
        public const int Pay = 2;
        /// <summary>
        /// 横屏插屏广告
        /// </summary>
        public const int ShowInterVideo = 3;

        /// <summary>
        /// 横幅广告
        /// </summary>
        public const int BannerAD = 4;

        public const int ShowRewardedVideo = 5;
        public const int Gift = 6;
        public const int payOK = 7;
        public const int Exit = 8;
       /// <summary>
       /// 开屏广告
       /// </summary>
        public const int ShowSplash = 11;
        public const int queryGameData = 12;


        /// <summary>
        /// Load requests for the two ad kinds that ExampleAds tracks as ready or not ready. The
        /// matching show codes are 3 and 5.
        /// </summary>
        public const int LoadInterVideo = 13;
        public const int LoadRewardvideo = 14;



    }


}
