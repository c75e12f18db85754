/*
 * Callback base that MarReceive.Dowork calls with a parsed payment result.
 */
using UnityEngine;

//充值付款p接口定义


public abstract class PayListener : MonoBehaviour
{

    public abstract void PayResult(int code, string productId, string orderId);

}
