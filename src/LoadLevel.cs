using UnityEngine;

/// <summary>
/// The replay window's level: SetLevel saves the level being played as the one to load
/// (PlayerPrefs "levelPlayed", read by GameControll).
/// </summary>
public class LoadLevel : MonoBehaviour {

    public void SetLevel() {
        PlayerPrefs.SetInt("levelPlayed", GameControll.instance.level);
    }
}
