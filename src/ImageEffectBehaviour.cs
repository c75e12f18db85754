using UnityEngine;

[ExecuteInEditMode]
public class ImageEffectBehaviour : MonoBehaviour {

  public Material effectMaterial;

  /// <summary>
  /// Passes the frame through effectMaterial; with no material, it is copied as it is.
  /// </summary>
  protected virtual void OnRenderImage(RenderTexture src , RenderTexture dest)
  {
    if (effectMaterial != null)
    {
      Graphics.Blit(src , dest , effectMaterial);
    }
    else
    {
      Graphics.Blit(src , dest);
    }
  }

}
