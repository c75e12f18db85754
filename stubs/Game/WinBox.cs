// Stands in for the game's win box on the crown, which plays the win sequence and its window sequence.
using UnityEngine;

public class WinBox : MonoBehaviour {

    public void winSecuence() {
        Debug.Log("WinBox.winSecuence");
    }

    public void winWindowSecuence() {
        Debug.Log("WinBox.winWindowSecuence");
    }
}
