/*
 * Moves a sprite along a chain of transforms in a repeating cycle: fade in, move, rest, fade out,
 * reset. BaseCorrutine drives each cycle through ChangeState, which stops the running state
 * coroutine before it starts the next, so Fade and AnimateByCurve never run together.
 * AnimateByCurve advances particleTime from 0 to 1 over pathDuration seconds. SpriteAnimations
 * maps that value through timeCurve to a point between path points, offsets y by yPosCurve and
 * sets the z rotation from zRotationCurve scaled by a random end angle.
 */
using System.Collections;
using UnityEngine;

public class ParticlePath : MonoBehaviour {
    [SerializeField] Transform[] pathPoints;
    [SerializeField] Vector2 startDelayRange;
    [SerializeField] AnimationCurve timeCurve;
    [SerializeField] AnimationCurve yPosCurve;
    [SerializeField] AnimationCurve zRotationCurve;
    [SerializeField] Vector2 endZRotationRange;
    [SerializeField] bool loop;
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] float particleTime;
    [SerializeField] float pathPointTime;

    /// <summary>
    /// Setting this poses the sprite at that time, which OnValidate uses for an editor preview; a
    /// negative value becomes positive.
    /// </summary>
    public float ParticleTime { set { particleTime = Mathf.Abs(value); SpriteAnimations(pathPoints.Length - 1); } }

    [SerializeField] float pathDuration = 6;
    [SerializeField] float fadeDuration = 0.25f;
    [SerializeField] Vector2 systemDurationRange = new Vector2(6, 12);
    float systemDuration = 6;

    bool currLoop;

    float steps;
    float endZRotation;
    float startDelay;
    float delayTimer;

    IEnumerator currentState;

    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start() {
        // Each random range uses x as the minimum and y as the maximum.
        startDelay = Random.Range(startDelayRange.x, startDelayRange.y);
        particleTime = pathPointTime = 0;
        // The number of segments, one less than the number of points: 4 points give 3.
        steps = pathPoints.Length - 1;
        endZRotation = Random.Range(endZRotationRange.x, endZRotationRange.y);
        systemDuration = Random.Range(systemDurationRange.x, systemDurationRange.y);
        StartCoroutine(BaseCorrutine());
    }

    void OnValidate() {
        ParticleTime = particleTime;
    }

    void SpriteAnimations(int steps) {
        if(particleTime <= 1) {
            SetPositionBetweenPoints(steps);
            // yPosCurve is read at pathPointTime, which runs from 0 to steps, not at particleTime,
            // so its time axis spans the segment count.
            transform.position = AddAxisValueByCurve(1, yPosCurve, pathPointTime, transform.position);
            // The rotation curve is read at particleTime (0 to 1) and multiplied by the random
            // endZRotation.
            transform.localRotation = Quaternion.Euler(SetAxisValueByCurve(2, zRotationCurve, particleTime, transform.localRotation.eulerAngles, endZRotation));
        }
    }

    void SetPositionBetweenPoints(int steps) {
        // Example: with 4 points, steps is 3. If timeCurve gives 0.5, pathPointTime is 1.5, so the
        // sprite sits halfway between points 1 and 2. At 3.0 both indices clamp to 3, which gives
        // the last point.
        pathPointTime = timeCurve.Evaluate(particleTime) * steps;
        transform.position = Vector3.Lerp(pathPoints[Mathf.Clamp(Mathf.FloorToInt(pathPointTime), 0, steps)].position, pathPoints[Mathf.Clamp(Mathf.FloorToInt(pathPointTime + 1), 0, steps)].position, (pathPointTime + 1) % 1);
    }

    /// <summary>
    /// Adds the scaled curve value to one axis (0 is x, 1 is y, 2 is z); any other axis number
    /// returns the vector unchanged.
    /// </summary>
    Vector3 AddAxisValueByCurve(int axis, AnimationCurve curve, float time, Vector3 currentVector, float valueMultiplier = 1) {
        Vector3 eachAxisValue = currentVector;
        switch (axis) {
            case 0:
                eachAxisValue.x += curve.Evaluate(time) * valueMultiplier;
                break;
            case 1:
                eachAxisValue.y += curve.Evaluate(time) * valueMultiplier;
                break;
            case 2:
                eachAxisValue.z += curve.Evaluate(time) * valueMultiplier;
                break;
            default:
                break;

        }
        return eachAxisValue;
    }

    /// <summary>
    /// Uses the same axis choice but replaces that component instead of adding to it.
    /// </summary>
    Vector3 SetAxisValueByCurve(int axis, AnimationCurve curve, float time, Vector3 currentVector, float valueMultiplier = 1) {
        Vector3 eachAxisValue = currentVector;
        switch (axis) {
            case 0:
                eachAxisValue.x = curve.Evaluate(time) * valueMultiplier;
                break;
            case 1:
                eachAxisValue.y = curve.Evaluate(time) * valueMultiplier;
                break;
            case 2:
                eachAxisValue.z = curve.Evaluate(time) * valueMultiplier;
                break;
            default:
                break;
        }
        return eachAxisValue;
    }

    IEnumerator BaseCorrutine() {
        // One cycle always plays. The loop flag is read at the end of each cycle, so clearing it
        // stops the effect only after the current cycle ends.
        do {
            ChangeState(Fade(0, 1, fadeDuration));
            startDelay = Random.Range(startDelayRange.x, startDelayRange.y);
            // The fade-in gets its full duration plus a new random delay before movement starts.
            yield return new WaitForSeconds(fadeDuration + startDelay);
            ChangeState(AnimateByCurve());
            // Movement itself takes about pathDuration; the extra systemDuration keeps the sprite
            // at the end of the path until the fade-out.
            yield return new WaitForSeconds(systemDuration + pathDuration);
            ChangeState(Fade(1, 0, fadeDuration));
            yield return new WaitForSeconds(fadeDuration);

            // The sprite is invisible after the fade-out, so it is moved back to the first point
            // with its starting rotation for the next cycle.
            particleTime = 0;
            pathPointTime = 0;
            transform.position = pathPoints[0].position;
            transform.localRotation = Quaternion.Euler(SetAxisValueByCurve(2, zRotationCurve, 0, transform.localRotation.eulerAngles, endZRotation));
            systemDuration = Random.Range(systemDurationRange.x, systemDurationRange.y);
            yield return null;
        } while (loop);
    }

    IEnumerator Fade(float currentAlpha, float targetAlpha, float duration) {
        float t = 0;
        Color color = spriteRenderer.color;
        do {
            // Example: a duration of 0.25 at 60 fps adds about 0.067 per frame, so the fade takes
            // about 15 frames.
            t += Time.deltaTime / duration;
            color.a = Mathf.Lerp(currentAlpha, targetAlpha, t);
            spriteRenderer.color = color;
            yield return null;
        } while (t < 1);

        color.a = targetAlpha;
        spriteRenderer.color = color;
    }

    IEnumerator AnimateByCurve() {
        do {
            particleTime += (Time.deltaTime )/ pathDuration;
            SpriteAnimations((int)steps);
            yield return null;
        } while (particleTime < 1);
    }

    /// <summary>
    /// Keeping the IEnumerator lets StopCoroutine stop exactly the state that is running.
    /// </summary>
    void ChangeState(IEnumerator newState) {
        if (currentState != null)
            StopCoroutine(currentState);

        currentState = newState;
        StartCoroutine(currentState);
    }
}
