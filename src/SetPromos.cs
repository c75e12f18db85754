using UnityEngine;

/// <summary>
/// The shop's four promos: setTimersPromos shows each one while it is on offer (PlayerPrefs
/// "promo1" to "promo4" at 1; the shop sets a bought one to 0).
/// </summary>
public class SetPromos : MonoBehaviour {

    public GameObject[] promos;

    public void setTimersPromos() {
        for (int i = 0; i < promos.Length; i++) {
            promos[i].SetActive(PlayerPrefs.GetInt("promo" + (i + 1)) == 1);
        }
    }
}
