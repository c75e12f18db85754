using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading window: click loads the scene whose build index the caller saved in PlayerPrefs
/// "goLevel" (2 for the level scene).
/// </summary>
public class Loading : MonoBehaviour {

    public void click() {
        SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("goLevel"));
    }
}
