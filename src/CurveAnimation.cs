using System.Collections;
using UnityEngine;

/// <summary>
/// Each time its object is turned on, flies it in an arc from where it started to finalPosGO,
/// then turns it off and puts it back, ready for the next flight. IsPlaying is true during the
/// flight.
/// </summary>
public class CurveAnimation : MonoBehaviour {

    public GameObject finalPosGO;

    const float flightTime = 0.8f;
    bool isPlaying = false;
    Vector3 startPos;

    public bool IsPlaying {
        get { return isPlaying; }
    }

    void Awake() {
        startPos = transform.position;
    }

    void OnEnable() {
        StartCoroutine(fly());
    }

    void OnDisable() {
        isPlaying = false;
    }

    IEnumerator fly() {
        isPlaying = true;
        transform.position = startPos;
        float t = 0f;
        while (t < 1f) {
            yield return null;
            t = Mathf.Min(1f, t + Time.deltaTime / flightTime);
            Vector3 endPos = finalPosGO.transform.position;
            // The arc rises a third of the distance at its middle and is back down at the end.
            float rise = Vector3.Distance(startPos, endPos) * 0.33f * 4f * t * (1f - t);
            transform.position = Vector3.Lerp(startPos, endPos, t) + Vector3.up * rise;
        }
        isPlaying = false;
        transform.position = startPos;
        gameObject.SetActive(false);
    }
}
