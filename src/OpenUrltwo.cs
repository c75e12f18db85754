/*
 * Opens a fixed agreement web page through Application.OpenURL.
 */
using UnityEngine;

public class OpenUrltwo : MonoBehaviour {

	public void open()
	{
		Application.OpenURL("http://www.game-studio.example/agreement");

	}

}
