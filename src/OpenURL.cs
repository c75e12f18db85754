/*
 * Opens a fixed privacy-policy web page through Application.OpenURL.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

	public void open()
	{
		Application.OpenURL("http://www.game-studio.example/privacy");

	}

}
