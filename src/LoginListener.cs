using UnityEngine;

/// <summary>
/// 登录initsdk回调
/// 实现以下方法
/// </summary>
public  abstract class LoginListener : MonoBehaviour
{

    /// <summary>
    /// 实现这个方法，当回调成功时，会回调这个方法
    /// </summary>
    public  abstract void InitSDKSuccessful();
    /// <summary>
    /// 实现这个方法，当回调失败时，会回调这个方法
    /// </summary>
    public  abstract void InitSDKFail();

    /// <summary>
    /// Dowork calls this for code 2 and LoginFail for code 3, on the listener set by
    /// initLoginListener.
    /// </summary>
    public   abstract void LoginSuccess();

    public  abstract void LoginFail();


}
