using UnityEngine;

/// <summary>
/// Sits on the "Launch" object, where MarReceive.Result finds it. A paid order (result 1) is
/// delivered by the shop and then confirmed to the SDK; any other result delivers nothing and
/// only takes the shop's loading screen down.
/// </summary>
public class GameData : MonoBehaviour
{
    void Awake()
    {
        // MarReceive looks this object up by name when the first pay result comes, which is in a
        // later scene.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Subscribed in Start, once every object of the scene has had its Awake, so MarReceive
        // has its name by then.
        MarReceive.GetInstance().onPayCallbackEvent += onPayCallback;
    }

    /// <summary>
    /// Called by MarReceive.Result before the pay callback: the goods become the shop's item.
    /// </summary>
    public void responceData(string goodsId)
    {
        SellItemIAP_Promo.item = goodsId;
    }

    void onPayCallback(int result, string goodsID, string orderId)
    {
        if (result == 1)
        {
            UnityEngine.Debug.Log("支付成功，下发道具 " + goodsID);
            SellItemIAP_Promo.Instance.ProcessPurchaseQSDK(goodsID);
            // The order is confirmed only after the goods have been given.
            MarReceive.GetInstance().setPropDeliveredComplete(orderId);
        }
        else
        {
            UnityEngine.Debug.Log("支付失败 " + result + "   " + goodsID);
            SellItemIAP_Promo.Instance.checkLoadingSceen(false);
        }
    }
}
