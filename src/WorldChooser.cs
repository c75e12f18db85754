/*
 * World buttons store the level to open in preferences, then show the loading window and trigger
 * it.
 */
using UnityEngine;

public class WorldChooser : MonoBehaviour
{
    public GameObject loadingwin;
    /// <summary>
    /// Botó d'un món
    /// </summary>
    /// <param name="levelIndex"> 0 = World 1, 1 = World 2, 2 = World 3</param>
    public void btnWorld(int levelIndex)
    {
        
        PlayerPrefs.SetInt("goLevel", 2);
        // Worlds are 70 levels apart: index 0 gives 1, index 1 gives 71, and index 2 gives 141.
        PlayerPrefs.SetInt("levelPlayed", 70 * levelIndex + 1);
        loadingwin.SetActive(true);
        loadingwin.GetComponent<Loading>().click();
    }

    public void btnWorldLastLvl()
    {
        PlayerPrefs.SetInt("goLevel", 2);
        PlayerPrefs.SetInt("levelPlayed", SqlQuery.getLastLevelPlayed());		
        loadingwin.SetActive(true);
        loadingwin.GetComponent<Loading>().click();
    }

}
