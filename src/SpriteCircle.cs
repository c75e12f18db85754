using UnityEngine;

public class SpriteCircle : MonoBehaviour {
    [SerializeField] float rotSpeed = 1;
    [SerializeField] float yGrowSpeed = 1;
    [SerializeField] float timerMult = 1;
    [SerializeField] Vector3 offset;
    [SerializeField] bool isPlaying = true;

    [Space]
    [SerializeField] ParticleSystem spiral;
    [SerializeField] Transform particlePivot;

    float timer;
    Vector3 originalPos;
    SpriteRenderer spriteRenderer;

    [SerializeField] bool isTest;

    void Awake() {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        originalPos = transform.localPosition;
    }

    // Use this for initialization
    void Start() {
        // The offset is applied once, in local space, and is not undone by OnEnable.
        this.spriteRenderer.transform.Translate(offset);
        // Awake captured it for the first OnEnable; it is captured again here, after the offset.
        originalPos = transform.localPosition;
        if(particlePivot != null) {
            particlePivot.transform.Translate(offset);
            particlePivot.localRotation = Quaternion.Euler(Vector3.up * 90);
        }
    }

    void OnEnable() {
        spriteRenderer.color = Color.white;
        timer = 0;
        isPlaying = true;
        transform.localRotation = Quaternion.identity;
        transform.localPosition = originalPos;
        if(!isTest) {
            var main = spiral.main;
            main.loop = true;
        }
    }

    // Update is called once per frame
    void Update() {
        if (!isPlaying)
            return;

        timer += Time.deltaTime * timerMult;

        // Looping stops shortly before the cycle ends so the spiral can die out on its own.
        // OnEnable sets it back on for the next play.
        if(timer > 0.8f && !isTest) {
            var main = spiral.main;
            main.loop = false;
        }

        if (timer > 1f) {
            // In test mode the effect restarts forever. Otherwise it hides itself and stops until
            // it is re-enabled.
            spriteRenderer.color = isTest ? Color.white : Color.clear;
            timer = 0;
            isPlaying = isTest;
            transform.localRotation = Quaternion.identity;
            transform.localPosition = originalPos;
        }
        transform.Rotate(0, Time.deltaTime * rotSpeed, 0);
        transform.Translate(Vector3.up * Time.deltaTime * yGrowSpeed);
        // The sprite faces the camera each frame like a billboard, whatever the spinning transform
        // does.
        this.spriteRenderer.transform.LookAt(Camera.main.transform);
    }
}
