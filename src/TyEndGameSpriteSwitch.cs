using UnityEngine;

/// <summary>
/// The end-of-game stars sprite; the HUD only hides its parent in endless mode.
/// </summary>
public class TyEndGameSpriteSwitch : MonoBehaviour {
}
