using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Sends a trimmed redeem code and shows the result text for about two seconds.
/// </summary>
public class ExampleGifts : GiftListener
{
    public Button btnGetGift;
    public InputField InputField;
    public Text textmsg;
    private void Start()
    {
        // Clearing first keeps GetGift bound once, even if Start runs again on a reused button.
        btnGetGift.onClick.RemoveAllListeners();
        btnGetGift.onClick.AddListener(GetGift);
        //注册回调接口
        MarReceive.GetInstance().initGiftListener(this);
    }

    public void GetGift()
    {
        // This reads the text the player entered, trimmed. An empty entry is still sent as an
        // empty code.
        string code = InputField.text;

        //去掉前后空格
        code = code.Trim();
        UnityEngine.Debug.Log("兑换码" + code);
        MarReceive.GetInstance().Gift(code);
    }

    //回调接口实现
    public override void onRedeemResult(int propNumber, string propType, string msg)
    {
        UnityEngine.Debug.Log("兑换礼物   " + propNumber + "   " + propType + "   " + msg);

        //propNumber 返回0表示兑换失败，返回1表示兑换成功
        if (propNumber > 0)
        {
            MarReceive.GetInstance().U8GiftResult(propNumber, propType, msg);
            textmsg.text = "道具兑换成功";
            UnityEngine.Debug.Log("道具下放成功");
            StartCoroutine("timer", 2);
        }
        else
        {
            StartCoroutine("timer", 2);
            textmsg.text = "道具兑换失败";
            UnityEngine.Debug.Log("道具下放失败");
        }

    }

    IEnumerator timer(int waittime)
    {
        // After the wait the message is blanked.
        yield return new WaitForSeconds(waittime);
        textmsg.text = " ";
    }
}
