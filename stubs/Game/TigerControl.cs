// Stands in for the game's mascot (the tiger) that reacts to power-ups, goals, stars and the win.
using UnityEngine;

public class TigerControl : MonoBehaviour {

    public GameObject tigerMask;

    public void playPowerOn(Sprite powerUp) {
        Debug.Log("TigerControl.playPowerOn " + (powerUp != null ? powerUp.name : "null"));
    }

    public void playPowerOff() {
        Debug.Log("TigerControl.playPowerOff");
    }

    public void playCondition() {
        Debug.Log("TigerControl.playCondition");
    }

    public void playStarSound(int stars) {
        Debug.Log("TigerControl.playStarSound " + stars);
    }

    public void playBlank() {
        Debug.Log("TigerControl.playBlank");
    }

    public void playWinSound() {
        Debug.Log("TigerControl.playWinSound");
    }
}
