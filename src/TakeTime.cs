using MartianTools;
using UnityEngine;

/// <summary>
/// Sits on the "LifesDirector" object. Unlimited lives last until a time saved in PlayerPrefs
/// "UnlimitedLivesEnd" (Unix seconds); when it passes, PlayerPrefs "Unlimited" goes back to 0.
/// </summary>
public class TakeTime : MonoBehaviour {

    void Update() {
        if (PlayerPrefs.GetInt("Unlimited") == 1 && getActualSeconds() <= 0) {
            PlayerPrefs.SetInt("Unlimited", 0);
        }
    }

    /// <summary>
    /// Seconds of unlimited lives left, 0 when none.
    /// </summary>
    public int getActualSeconds() {
        long end;
        if (!long.TryParse(PlayerPrefs.GetString("UnlimitedLivesEnd"), out end)) {
            return 0;
        }
        long left = end - nowSeconds();
        return left > 0 ? (int)left : 0;
    }

    /// <summary>
    /// Unlimited lives from now for the given seconds, replacing what was left.
    /// </summary>
    public void UnlimitedLivesActive(int seconds) {
        PlayerPrefs.SetString("UnlimitedLivesEnd", "" + (nowSeconds() + seconds));
        PlayerPrefs.SetInt("Unlimited", 1);
    }

    long nowSeconds() {
        return long.Parse(Tools.getNowTimeStamp());
    }
}
