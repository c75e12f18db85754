using UnityEngine;

/// <summary>
/// The panel that shows the level's reward; the HUD only turns its object on.
/// </summary>
public class RewardReader : MonoBehaviour {
}
