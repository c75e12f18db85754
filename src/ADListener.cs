/*
 * Declares the callbacks that MarReceive.Dowork invokes when the Android side reports an ad event,
 * in four groups: banner, splash, interstitial and rewarded video. A subclass such as ExampleAds
 * overrides every method and registers itself through MarReceive.initADListener. Being a
 * MonoBehaviour, it lives on a scene object.
 */
using UnityEngine;

/// <summary>
/// 广告回调接口
/// 实现以下方法
/// </summary>
public abstract class ADListener : MonoBehaviour
{
    public abstract void BannerFail();

    public abstract void BannerOnLoad();

    public abstract void BanneronShow();

    public abstract void BanneronClicked();

    public abstract void BanneronClosed();

    public abstract void BanneroonSkip();

    public abstract void SplashonFailed();

    public abstract void SplashonLoaded();

    public abstract void SplashonShow();

    public abstract void SplashonClicked();

    public abstract void SplashonClosed();

    public abstract void SplashonSkip();

    public abstract void IntersonFailed();

    public abstract void IntersonLoaded();

    public abstract void IntersonShow();

    public abstract void IntersonClicked();

    public abstract void IntersonClosed();

    public abstract void IntersonSkip();

    public abstract void RewardVideoonFailed();

    public abstract void RewardVideoonLoaded();

    public abstract void RewardVideoonShow();

    public abstract void RewardVideoonClicked();

    public abstract void RewardVideoonClosed();

    public abstract void RewardVideoonSkip();

    /// <summary>
    /// Only the rewarded video has this extra event, raised when a reward is due. Dowork maps
    /// incoming code 28 to it.
    /// </summary>
    public abstract void RewardVideoonReward();
}
