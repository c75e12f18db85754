/*
 * At Start, copies particleColor into the system's start color; later changes to the field are not
 * applied.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleColorChanger : MonoBehaviour {

  public Color particleColor;

  private ParticleSystem partSystem;

  private void Awake()
  {
    partSystem = GetComponent<ParticleSystem>();
  }

  private void Start()
  {
    var main = partSystem.main;
    main.startColor = particleColor;
  }

}
