using UnityEngine;

/// <summary>
/// A button kept hidden until its moment: DlcTutorial shows it once the DLC pack is bought.
/// </summary>
public class ShowButtonUI : MonoBehaviour {

    public void DlcTutorial() {
        gameObject.SetActive(true);
    }
}
