using UnityEngine;

/// <summary>
/// A window of the level's HUD (pause, more moves, more power-ups) that opens and closes its
/// object.
/// </summary>
public class InGameWindow : MonoBehaviour {

    public void openWindow() {
        gameObject.SetActive(true);
    }

    public void closeWindow() {
        gameObject.SetActive(false);
    }
}
