using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives iTween.ValueTo's "tweenOnUpdateCallBack" and sets its Image's alpha to the value,
/// so the HUD's stamina and health sparks fade in and out.
/// </summary>
public class ImageAlphaTween : MonoBehaviour {

    void tweenOnUpdateCallBack(float alpha) {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
