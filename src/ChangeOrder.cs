using UnityEngine;

/// <summary>
/// A shop tab brought over the other windows; closeWindow takes it away.
/// </summary>
public class ChangeOrder : MonoBehaviour {

    public void closeWindow() {
        gameObject.SetActive(false);
    }
}
