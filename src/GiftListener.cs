/*
 * Callback base that MarReceive calls with a parsed gift code redemption result.
 */
using UnityEngine;

//接口类 兑换礼物回调使用

public  abstract class GiftListener : MonoBehaviour
{

    public  abstract void onRedeemResult(int propNumber, string propType, string msg);


}
