/*
 * Waits a random time up to maxDelay, then picks a random zoom amount and scroll speed within
 * their limits and writes them once into this sprite's material. Awake starts this single-run
 * coroutine and OnDestroy stops it.
 */
using System.Collections;
using UnityEngine;

public class AdditiveLightsEffectRandomizer : MonoBehaviour {

  [SerializeField]
  private Vector2 speedLimits;
  [SerializeField]
  private Vector2 zoomAmountLimits;
  [SerializeField]
  private float maxDelay = 3f;

  private SpriteRenderer spriteRenderer;
  private Material mat;

  private void Awake()
  {
    spriteRenderer = GetComponent<SpriteRenderer>();
    // Reading .material gives this renderer its own material copy, so the values set below affect
    // only this sprite.
    mat = spriteRenderer.material;
    StartCoroutine(EffectCorrutine());
  }

  private IEnumerator EffectCorrutine()
  {
    var randomDelay = Random.Range(0, maxDelay);
    yield return new WaitForSeconds(randomDelay);
    var speed = Random.Range(speedLimits.x, speedLimits.y);
    var zoom = Random.Range(zoomAmountLimits.x, zoomAmountLimits.y);
    mat.SetFloat("AnimatedZoomUV_AnimatedZoomUV_Zoom_1", zoom);
    mat.SetFloat("AnimatedZoomUV_AnimatedZoomUV_Speed_1", speed);
  }

  private void OnDestroy()
  {
    StopAllCoroutines();
  }


}
