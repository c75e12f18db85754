// Stands in for the game's panel that shows the level's infinite power-ups and boosters, then puts them away.
using UnityEngine;

public class UnlimitedPowerUpController : MonoBehaviour {

    public GiftsManager.TypeOfPresent[] types;

    public void PutAway() {
        Debug.Log("UnlimitedPowerUpController.PutAway " + (types != null ? types.Length : 0));
    }
}
