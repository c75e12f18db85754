using UnityEngine;

/// <summary>
/// The crown on top of the tower; it holds the box the win sequence plays in.
/// </summary>
public class CrownControll : MonoBehaviour {

    public GameObject winBox;
}
