/*
 * Makes a particle system move particles in a circle or spiral by writing velocity-over-lifetime
 * curves once at Start. The chosen up axis gets a constant speed from hValue. The other two axes
 * get sine and cosine curves over each particle's lifetime, so each particle circles frequency
 * times while drifting along the up axis. curveMult scales all three. Start speed is zeroed so
 * only these curves move particles. Enabling clears existing particles.
 */
using UnityEngine;

public class ParticleCircle : MonoBehaviour {

  [SerializeField]
  private UpAxisType upAxis;
  [Space]
  [SerializeField]
  private float frequency = 1;
  [SerializeField]
  private float resolution = 20;
  [SerializeField]
  private float amplitude = 1;
  [SerializeField]
  private float hValue;
  [SerializeField]
  private float curveMult = 10;

  private ParticleSystem partSystem;

  private void Awake()
  {
    partSystem = GetComponent<ParticleSystem>();
  }

  private void Start()
  {
    CreateCircle();
  }

  private void OnEnable()
  {
    partSystem.Clear();
  }

  private void CreateCircle()
  {
    var vel = partSystem.velocityOverLifetime;
    vel.enabled = true;

    // Velocities apply in the system's local space, so the up axis turns with this object's
    // rotation.
    vel.space = ParticleSystemSimulationSpace.Local;

    var main = partSystem.main;
    main.startSpeed = 0;
    var hValueCurve = new AnimationCurve();
    // A single-key curve is flat, so the up-axis speed stays hValue times curveMult over the whole
    // lifetime.
    hValueCurve.AddKey(0, hValue);
    switch (upAxis)
    {
      case UpAxisType.XAXIS:
        vel.x = new ParticleSystem.MinMaxCurve(
          curveMult,
          hValueCurve);
        vel.z = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(true));
        vel.y = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(false));
        break;
      case UpAxisType.YAXIS:
        vel.y = new ParticleSystem.MinMaxCurve(
          curveMult,
          hValueCurve);
        vel.x = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(true));
        vel.z = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(false));
        break;
      case UpAxisType.ZAXIS:
        vel.z = new ParticleSystem.MinMaxCurve(
          curveMult,
          hValueCurve);
        vel.y = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(true));
        vel.x = new ParticleSystem.MinMaxCurve(
          curveMult,
          CalculateValues(false));
        break;
    }
  }

  private AnimationCurve CalculateValues(bool sin = true)
  {
    var createValuesCurve = new AnimationCurve();
    for (var i = 0; i < resolution; i++)
    {
      // Keys run evenly from 0 to 1 inclusive: resolution 20 places them at 0, 1/19, and so on up
      // to 1. With frequency 1, the wave completes one full period over the lifetime.
      var valueEval = i / (resolution - 1f);
      var valCalc = amplitude *
        (sin ?
          Mathf.Sin(valueEval * (frequency * 2) * Mathf.PI) :
          Mathf.Cos(valueEval * (frequency * 2) * Mathf.PI));
      createValuesCurve.AddKey(valueEval, valCalc);
    }
    return createValuesCurve;
  }

}
