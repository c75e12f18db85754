using UnityEngine;

/// <summary>
/// The replay window's three start boosters: checkActivations marks each one the player has
/// switched on for the next try (GameControll's initialBooster flags).
/// </summary>
public class PowerUpActivation : MonoBehaviour {

    public GameObject booster1Active;
    public GameObject booster2Active;
    public GameObject booster3Active;

    public void checkActivations() {
        booster1Active.SetActive(GameControll.instance.initialBooster1);
        booster2Active.SetActive(GameControll.instance.initialBooster2);
        booster3Active.SetActive(GameControll.instance.initialBooster3);
    }
}
