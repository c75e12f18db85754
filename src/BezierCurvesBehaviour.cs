/*
 * Moves this object along a cubic Bezier curve through four transforms, blending their Euler
 * rotations too, with progress shaped by timeCurve. It also runs in the editor. Update does
 * nothing until all four points exist. With loop on, time wraps every systemDuration and the
 * particle system restarts from the first point. Toggling loop resets progress and clears the
 * particles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BezierCurvesBehaviour : MonoBehaviour {

  public float bezierDuration = 6;
  public Transform[] bezierPoints;

  [SerializeField]
  private AnimationCurve timeCurve;
  [SerializeField]
  private bool loop;
  [SerializeField]
  private ParticleSystem particleSys;
  [SerializeField]
  private bool setablePoints;
  [SerializeField]
  private float particleTime;
  [SerializeField]
  private float systemDuration = 6;


  private bool currLoop;

  private void Awake()
  {
    // With setablePoints, an empty four-slot array is made for other code to fill, such as
    // CupcakeController; until slot 3 is set, Update returns early.
    if (setablePoints)
    {
      bezierPoints = new Transform[4];
    }
  }

  private void Update()
  {
    if (bezierPoints == null || bezierPoints.Length < 4 || bezierPoints[3] == null)
    {
      return;
    }
    if (currLoop != loop)
    {
      currLoop = loop;
      if (particleSys != null)
      {
        particleSys.Clear();
      }
      particleTime = 0;
    }
    // Progress is counted in units of bezierDuration: with 6 at 60 fps each frame adds about
    // 0.0028 and reaches 1 after 6 seconds; above 1 the transform holds still.
    particleTime += Time.deltaTime / bezierDuration;
    if (particleTime <= 1)
    {
      transform.position = 
        GetPointOnBezierCurve(
          bezierPoints[0].position,
          bezierPoints[1].position,
          bezierPoints[2].position,
          bezierPoints[3].position,
          timeCurve.Evaluate(particleTime)
          );
      transform.rotation = Quaternion.Euler(GetPointOnBezierCurve(
          bezierPoints[0].rotation.eulerAngles,
          bezierPoints[1].rotation.eulerAngles,
          bezierPoints[2].rotation.eulerAngles,
          bezierPoints[3].rotation.eulerAngles,
          timeCurve.Evaluate(particleTime)));
    }

    if (loop)
    {
      if (particleTime >= systemDuration)
      {
        if (particleSys != null)
        {
          particleSys.Stop();
        }
        transform.position = bezierPoints[0].position;
        if (particleSys != null)
        {
          particleSys.Clear();
          particleSys.Play();
        }
      }
      // Adding systemDuration before the modulo keeps the result non-negative; with duration 6, a
      // time of 6.01 wraps to 0.01.
      particleTime = (particleTime + systemDuration) % (systemDuration);
    }
  }

  private Vector3 GetPointOnBezierCurve(
    Vector3 p0,
    Vector3 p1,
    Vector3 p2,
    Vector3 p3,
    float t)
  {
    var u = 1 - t;
    var t2 = t * t;
    var u2 = u * u;
    var u3 = u2 * u;
    var t3 = t2 * t;
    // Bernstein form: t=0 gives p0, t=1 gives p3, t=0.5 gives (p0 + 3p1 + 3p2 + p3)/8.
    return u3 * p0 + 3f * u2 * t * p1 + 3f * u * t2 * p2 + t3 * p3;
  }

}
