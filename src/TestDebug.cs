using UnityEngine;

/// <summary>
/// Survives scene loads and logs the stored "Lifes" value every frame. A missing key logs 0.
/// </summary>
public class TestDebug : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        UnityEngine.Debug.Log(PlayerPrefs.GetInt("Lifes"));
    }
}
