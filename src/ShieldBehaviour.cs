/*
 * Feeds brightness and colour into the inherited effectMaterial's shader properties through the
 * property setters. This happens every frame, in edit mode too, and on every Inspector change.
 * Enabling the component enables the Animator and fires its "play" trigger. FinishEffect disables
 * both and zeroes the brightness and the colour's alpha.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Animator))]
public class ShieldBehaviour : ImageEffectBehaviour {
    [SerializeField] Color color = new Color(1, 1, 1, 0);
    [SerializeField] float brightness;
    public float Brightness { get { return brightness; } set { brightness = value; effectMaterial.SetFloat("_ColorVal", brightness); } }
    public Color Color { get { return color; } set { color = value; effectMaterial.SetColor("_Color",color); } }

    ImageEffectBehaviour imageEffect;
    Animator animator;

    void Awake() {
        animator = GetComponent<Animator>();
    }

    void OnEnable() {
        animator.enabled = true;
        animator.SetTrigger("play");
    }

    public void FinishEffect() {
        this.enabled = false;
        animator.enabled = false;
        Brightness = 0;
        this.color.a = 0;
    }

    void Update() {
        Brightness = this.brightness;
        Color = this.color;
    }

    void OnValidate() {
        Brightness = this.brightness;
        Color = this.color;
    }
}
