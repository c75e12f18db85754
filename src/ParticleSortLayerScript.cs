using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

    void Start() {
        // The "Foreground" sorting layer must be defined in the project settings.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Foreground";
    }

    // Update is called once per frame
    void Update() {

    }
}
