/*
 * Plays a repeating trail over the child paw sprites. Each paw appears after a delay that grows
 * from the low to the high end of delayBetweenPawsRange. It fades in and out by alphaOverTime
 * while its Animator runs, scaled by alphaIntensity at that delay. After the last paw it waits
 * loopDuration and starts the whole round again.
 */
using System.Collections;
using UnityEngine;

public class HintBehaviour : MonoBehaviour {

  [Header("Paws")]
  [SerializeField]
  private AnimationCurve alphaOverTime;
  [SerializeField]
  private AnimationCurve alphaIntensity;
  [SerializeField]
  private Vector2 delayBetweenPawsRange;
  [SerializeField]
  private float pawDuration;

  [Header("Loop System")]
  [SerializeField]
  private float loopDuration = 30;

  private float betweenSteps;
  private float delayBetweenPaws;

  private SpriteRenderer[] pawsSpriteRenderers;

  private IEnumerator currentSequence;


  private void Awake()
  {
    pawsSpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
  }

  [ContextMenu("Start")]
  private void Start()
  {
    var range = delayBetweenPawsRange.y - delayBetweenPawsRange.x;
    // Spreads the range evenly: range 1 to 2 with 4 paws gives steps of 0.25 and delays of 1,
    // 1.25, 1.5 and 1.75.
    betweenSteps = range / pawsSpriteRenderers.Length;
    delayBetweenPaws = delayBetweenPawsRange.x;
    StartSequence();
  }

  private IEnumerator StepedSequence()
  {
    for (var i = 0; i < pawsSpriteRenderers.Length; i++)
    {
      yield return new WaitForSeconds(delayBetweenPaws);
      StartCoroutine(AlphaByCurve(i, delayBetweenPaws));
      delayBetweenPaws += betweenSteps;
    }
    yield return new WaitForSeconds(loopDuration);
    // Re-running Start resets the accumulated delay, so each round begins again at the low end.
    Start();
  }

  private IEnumerator AlphaByCurve(
    int index, 
    float currentDelay)
  {
    var t = 0f;
    // Every paw sprite needs an Animator; it runs only during the fade and is reset by the Restart
    // trigger.
    var anim = pawsSpriteRenderers[index].GetComponent<Animator>();
    anim.enabled = true;
    var col = pawsSpriteRenderers[index].color;
    do
    {
      t += Time.deltaTime / pawDuration;
      col.a = alphaOverTime.Evaluate(t);
      // InverseLerp maps the low end of the range to 0 and the high end to 1, so later paws take
      // values further along alphaIntensity.
      col.a *= alphaIntensity.Evaluate(
        Mathf.InverseLerp(
          delayBetweenPawsRange.x, 
          delayBetweenPawsRange.y, 
          currentDelay));
      pawsSpriteRenderers[index].color = col;
      yield return null;
    } while (t < 1);
    anim.SetTrigger("Restart");
    anim.enabled = false;
  }

  private void StartSequence()
  {
    if (currentSequence != null)
    {
      StopCoroutine(currentSequence);
    }
    currentSequence = StepedSequence();
    StartCoroutine(currentSequence);
  }

}
