// Stands in for the game's in-level tutorial (power-up hints, tower mask, no-NPC explanation).
using UnityEngine;

public class GameTutorial : MonoBehaviour {

    public void tutorialCleanPowerUp(string powerUp) {
        Debug.Log("GameTutorial.tutorialCleanPowerUp " + powerUp);
    }

    public void showTutorialDefend() {
        Debug.Log("GameTutorial.showTutorialDefend");
    }

    public void tutorialExplainNoNPC() {
        Debug.Log("GameTutorial.tutorialExplainNoNPC");
    }

    public void masckTower() {
        Debug.Log("GameTutorial.masckTower");
    }

    public void unMasckTower() {
        Debug.Log("GameTutorial.unMasckTower");
    }
}
