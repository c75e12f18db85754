using UnityEngine;

/// <summary>
/// The mascot's part of the HUD; the HUD only holds a reference to it.
/// </summary>
public class TigerHudControl : MonoBehaviour {
}
