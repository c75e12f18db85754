using UnityEngine;

/// <summary>
/// Hands every pay result from the SDK to MarReceive.Result, which tells GameData and the pay
/// callback's subscribers.
/// </summary>
public class ExamplePay : PayListener
{
    void Awake()
    {
        // Pay results come in the game's later scenes, not in the launch scene.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        MarReceive.GetInstance().initPayListener(this);
    }

    public override void PayResult(int code, string productId, string orderId)
    {
        UnityEngine.Debug.Log("支付结果 " + code + "   " + productId + "   " + orderId);
        MarReceive.GetInstance().Result(code, productId, orderId);
    }
}
