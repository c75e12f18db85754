// Stands in for the game's match board (the tower): its sequences, moves, bombs, NPCs and power-up rewards.
using UnityEngine;

public class TowerControll : MonoBehaviour {

    public GameObject crownInstance;
    public bool endSecuence = false;
    public bool skipEndingCelebrationFlag = false;
    public bool skipEndingSecuenceFlag = false;

    // Five more moves for the level, where it counts moves (-1: no move limit).
    public void addExtraMoves() {
        DataBase dataBase = GameControll.instance.dataBase;
        if ((int)dataBase.looseConditions["moves"] < 0) return;
        dataBase.looseConditions["moves"] = (int)dataBase.looseConditions["moves"] + 5;
        Debug.Log("TowerControll.addExtraMoves moves " + dataBase.looseConditions["moves"]);
    }

    public void cancelExtraMoves() {
        Debug.Log("TowerControll.cancelExtraMoves");
    }

    public void normalizeBombsBy(int amount) {
        Debug.Log("TowerControll.normalizeBombsBy " + amount);
    }

    public void addPool8Chance() {
        Debug.Log("TowerControll.addPool8Chance");
    }

    public void addVoodieBallonChance() {
        Debug.Log("TowerControll.addVoodieBallonChance");
    }

    public void getDownNpcsBy(int amount) {
        Debug.Log("TowerControll.getDownNpcsBy " + amount);
    }

    public void addExtraPUP() {
        Debug.Log("TowerControll.addExtraPUP");
    }

    public void loadInitialBuyPowerUps() {
        Debug.Log("TowerControll.loadInitialBuyPowerUps");
    }

    public void disableConditionLimbs() {
        Debug.Log("TowerControll.disableConditionLimbs");
    }

    public void looseSecuence() {
        Debug.Log("TowerControll.looseSecuence");
        endSecuence = true;
    }

    public void printMatrix() {
        Debug.Log("TowerControll.printMatrix");
    }
}
