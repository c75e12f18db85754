using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coins label: its Text shows the saved coins (PlayerPrefs "coins").
/// </summary>
public class GetCoins : MonoBehaviour {

    void Start() {
        resetText();
    }

    public void resetText() {
        GetComponent<Text>().text = "" + PlayerPrefs.GetInt("coins");
    }

    /// <summary>
    /// Adds the amount to the number shown. The shop saves the coins first, so the label then
    /// matches the saved coins again.
    /// </summary>
    public void addCoins(int amount) {
        Text coinsText = GetComponent<Text>();
        int shown;
        if (int.TryParse(coinsText.text, out shown)) {
            coinsText.text = "" + (shown + amount);
        }
        else {
            resetText();
        }
    }
}
