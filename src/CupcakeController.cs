/*
 * Launches a frosting blob that flies from this cupcake to a target along a Bezier path. The path
 * starts here, bends through bezierPoint and the target's first child, and ends at the target. The
 * first color is applied to the cupcake's particles and to the blob.
 */
using UnityEngine;

public class CupcakeController : MonoBehaviour {

  [SerializeField]
  private Transform bezierPoint;
  [SerializeField]
  private FrostingBlobController frostingPrefab;
  public Color[] color;

  [Header("Testing")]
  public Transform currentTarget;

  private MaterialPropertyChanger changer;

  private void Awake()
  {
    changer = GetComponent<MaterialPropertyChanger>();
    
  }

  [ContextMenu("Instanciate Blob")]
  private void CreateFrostingBlob()
  {
    // Context-menu test entry that uses currentTarget.
    CreateFrostingBlob(currentTarget);
  }

  public void CreateFrostingBlob(Transform frostingTarget)
  {
    changer.NewColor = color[0];
    // The target needs at least one child, used as the third control point.
    var head = frostingTarget.GetChild(0);

    var newFrostingBlob 
      = Instantiate(frostingPrefab, transform.position, transform.rotation);
    
    newFrostingBlob.EffectColor = color[0];
    newFrostingBlob.bezierCurve.bezierPoints[0] = transform;
    newFrostingBlob.bezierCurve.bezierPoints[1] = bezierPoint;
    newFrostingBlob.bezierCurve.bezierPoints[2] = head;
    newFrostingBlob.bezierCurve.bezierPoints[3] = frostingTarget;

  }

}
