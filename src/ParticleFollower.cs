using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake caches the Image, so the prefab cannot be built without one.
/// </summary>
[RequireComponent(typeof(Image))]
public class ParticleFollower : MonoBehaviour {
    //Cache do Image
    internal Image image;
    //Cache do Pai
    internal ParticleExtraBehaviours parent;
    //Cache do RectTransform
    internal RectTransform rectTransform;

    /// <summary>
    /// Caches are filled in Awake so they are ready right after Instantiate, before the creator
    /// assigns the sprite and position.
    /// </summary>
    void Awake() {
        image = GetComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {
        //Acompanha a posição no pai no mundo, e projeta na tela do usuario 
        Vector2 uiPos = RectTransformUtility.WorldToScreenPoint(Camera.main, parent.transform.position);
        // Runs every frame with no null check, so the parent must not be destroyed before this
        // follower.
        rectTransform.position = uiPos;
    }
}
