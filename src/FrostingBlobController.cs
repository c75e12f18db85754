/*
 * Drives one frosting blob. Its Bezier mover carries it along the path; after bezierDuration
 * seconds it activates and plays its particles, fires the animator's drop trigger, and destroys
 * itself two seconds later. EffectColor tints the sprite and the child particle materials, using
 * references that Awake sets when the blob is instantiated.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FrostingBlobController : MonoBehaviour {

  internal BezierCurvesBehaviour bezierCurve;
  [SerializeField]
  private ParticleSystem partSystem;

  private float duration;
  private Color effectColor;
  public Color EffectColor
  {
    set
    {
      effectColor = value;
      spriteRenderer.color = effectColor;
      changer.NewColor = effectColor;
    }
  }

  private Animator animator;
  private MaterialPropertyChanger changer;
  private SpriteRenderer spriteRenderer;

  private void Awake()
  {
    bezierCurve = GetComponent<BezierCurvesBehaviour>();
    animator = GetComponent<Animator>();
    changer = GetComponentInChildren<MaterialPropertyChanger>(true);
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  private void Start()
  {
    duration = bezierCurve.bezierDuration;
    // The wait equals the path time, so the drop starts when the blob reaches the target.
    Invoke("PlayParticle", duration);
  }

  private void PlayParticle()
  {
    partSystem.gameObject.SetActive(true);
    partSystem.Play();
    animator.SetTrigger("drop");
    Invoke("Destroy", 2f);
  }

  private void Destroy()
  {
    Destroy(gameObject);
  }

}
