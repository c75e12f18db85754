using UnityEngine;

/// <summary>
/// The goals and stars of the replay window: forceLevel makes DataBase hold the goals of the
/// level being played, set shows them in this window's hints, setStars shows the stars won.
/// </summary>
public class SetConditions : MonoBehaviour {

    public HintsManager hintsManager;
    public GameObject[] stars;

    public void forceLevel() {
        GameControll.instance.dataBase.loadLevel(GameControll.instance.level);
    }

    public void set() {
        GameControll.instance.dataBase.mapWinConditions(hintsManager);
    }

    public void setStars(int starsWon) {
        for (int i = 0; i < stars.Length; i++) {
            stars[i].SetActive(i < starsWon);
        }
    }
}
