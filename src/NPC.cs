using UnityEngine;

/// <summary>
/// A character of the board; ParticleTester only looks for it to choose its NPC mode.
/// </summary>
public class NPC : MonoBehaviour {
}
