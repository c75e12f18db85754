using UnityEngine;

/// <summary>
/// Sits on the "VideoAdButton" object. ExampleAds tells it how a rewarded video ended; only a
/// video that earned its reward reaches the HUD.
/// </summary>
public class VideoAd : MonoBehaviour
{
    public void U8ShowAd(bool rewarded)
    {
        UnityEngine.Debug.Log("U8ShowAd " + rewarded);
        if (rewarded)
        {
            // GameHuds' handler is private; it gives the extra moves or doubles the endless coins.
            FindObjectOfType<GameHuds>().SendMessage("RewardedVideoAdClosedEvent");
        }
    }
}
