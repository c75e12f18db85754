/*
 * Recolors every child particle renderer on a timer. Each tick samples the gradient at a random
 * point, sets alpha to 0.45, and blends each material's _TintColor to that color over
 * blendDuration. Enabling starts the timer. Disabling stops it and any blends. Setting RepeatRate,
 * in code or the inspector, restarts the schedule.
 */
using System.Collections;
using UnityEngine;

public class FireworksColorPicker : MonoBehaviour {

  [SerializeField]
  private UnityEngine.Gradient gradient;

  // Repeat rate of the color change 
  [SerializeField]
  private float repeatRate = 6f;
  [SerializeField]
  private float blendDuration = .3f;

  private Material[] materials;

  // Setter for repeat rate
  public float RepeatRate
  {
    set
    {
      repeatRate = value;
      CancelInvoke();
      InvokeRepeating("ChangeColor", 0f, repeatRate);
    }
  }

  private void Awake()
  {
    var particleRenderers = GetComponentsInChildren<ParticleSystemRenderer>();
    materials = new Material[particleRenderers.Length];
    for (var a = 0; a < materials.Length; a++)
    {
      // .material gives each renderer its own instance, so the tint changes stay on these
      // renderers.
      materials[a] = particleRenderers[a].material;
    }
  }

  private void OnEnable()
  {
    InvokeRepeating("ChangeColor", 0f, repeatRate);
  }

  // Method changer of colors
  private void ChangeColor()
  {
    var newColor = gradient.Evaluate(UnityEngine.Random.value);
    newColor.a = .45f;
    if (materials != null)
    {
      for (var i = 0; i < materials.Length; i++)
      {
        var actualColor = materials[i].GetColor("_TintColor");
        // The for-loop variable is shared by all lambdas, so this copy makes each callback write
        // to its own material.
        var idx = i;
        StartCoroutine(BlendColorCorrutine(actualColor, newColor , 
          result => materials[idx].SetColor("_TintColor" , result)));
      }
    }
  }
    
  private IEnumerator BlendColorCorrutine(
    Color original , Color target , System.Action<Color> callback)
  {
    float t = 0;
    do
    {
      // With blendDuration 0.3 at 60 fps, t gains about 0.056 per frame, so a blend lasts about 18
      // frames.
      t += Time.deltaTime / blendDuration;
      var result = Color.Lerp(original, target, t);
      callback.Invoke(result);
      yield return null;
    } while (t < 1);
    callback.Invoke(target);
  }

  private void OnDisable()
  {
    StopAllCoroutines();
    CancelInvoke();
  }

  private void OnValidate()
  {
    RepeatRate = repeatRate;
  }

}
