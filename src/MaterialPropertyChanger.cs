/*
 * Sets one color property, named by propertyName, on the materials of the listed particle
 * renderers. Materials are fetched on demand, so NewColor works even before Awake. Inspector edits
 * are applied again through OnValidate once the materials exist.
 */
using UnityEngine;

public class MaterialPropertyChanger : MonoBehaviour {

  [SerializeField]
  private ParticleSystemRenderer[] particleSystems;
  [SerializeField]
  private string propertyName;
  [SerializeField]
  private Color newColor;

  private Material[] materials;

  private void Awake()
  {
    InitMaterials();
  }

  /// <summary>
  /// Setter for the new Color to replace in the gradient
  /// </summary>
  public Color NewColor
  {
    set
    {
      newColor = value;      
      if (materials == null)
      {
        InitMaterials();
      }
      foreach (var mat in materials)
      {
        mat.SetColor(propertyName, newColor);
      }
    }
  }

  private void OnValidate()
  {
    if (materials != null)
    {
      NewColor = newColor;
    }
  }

  private void InitMaterials()
  {
    materials = new Material[particleSystems.Length];
    for (var i = 0; i < materials.Length; i++)
    {
      // .material gives each renderer its own instance, so only these renderers change.
      materials[i] = particleSystems[i].material;
    }
  }

}
