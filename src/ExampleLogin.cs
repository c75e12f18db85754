using UnityEngine;

/// <summary>
/// Logs in as soon as the SDK reports it is ready, and keeps the login state in
/// MarReceive.isLogin.
/// </summary>
public class ExampleLogin : LoginListener
{
    void Awake()
    {
        // The SDK's answers can come after the launch scene is gone.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // Registered before the SDK's first message, which comes on the first frame.
        MarReceive.GetInstance().initLoginListener(this);
    }

    public override void InitSDKSuccessful()
    {
        UnityEngine.Debug.Log("SDK初始化成功，请求登录");
        MarReceive.GetInstance().Login();
    }

    public override void InitSDKFail()
    {
        UnityEngine.Debug.Log("SDK初始化失败");
    }

    public override void LoginSuccess()
    {
        UnityEngine.Debug.Log("登录成功");
        MarReceive.GetInstance().isLogin = true;
    }

    public override void LoginFail()
    {
        UnityEngine.Debug.Log("登录失败");
        MarReceive.GetInstance().isLogin = false;
    }
}
