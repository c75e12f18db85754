// Stands in for the game's celebration cat that comes in and goes out when a level is won.
using UnityEngine;

public class CatCelebrationGift : MonoBehaviour {

    public void catIn() {
        Debug.Log("CatCelebrationGift.catIn");
    }

    public void catOut() {
        Debug.Log("CatCelebrationGift.catOut");
    }
}
