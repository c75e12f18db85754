/*
 * Animates a popup of up to eight optional UI objects with DOTween. ShowWindow shrinks every
 * assigned object to zero scale. A coroutine then grows them to full size with OutBack easing, in
 * four waves 0.1 seconds apart. hideWindowObject and hideWindowObject2 punch one panel and then
 * shrink it to zero. Only the second panel is also deactivated when its shrink finishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class OnlySelectLevel : MonoBehaviour {

	//crear UI
	public GameObject windowPanel;
	public GameObject windowPanel2;
	public GameObject tagLevel;
	public GameObject tagLevelTxt;
	public GameObject messageText;
	public GameObject messageText2;
	public GameObject centralHints;
	public GameObject xbuttonX;

	public void initializeWindow()
	{
		if (windowPanel != null) {
			windowPanel.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (windowPanel2 != null) {
			windowPanel2.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (tagLevel != null) {
			tagLevel.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (tagLevelTxt != null) {
			tagLevelTxt.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (messageText != null) {
			messageText.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (messageText2 != null) {
			messageText2.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (centralHints != null) {
			centralHints.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if (xbuttonX != null) {
			xbuttonX.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
	}
	   
	IEnumerator showWinCoroutine()
	{
		#region Animación mostrar

		if (windowPanel != null) {
			windowPanel.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.58f).SetEase (Ease.OutBack);
		}
		yield return new WaitForSeconds (0.1f);
		if (windowPanel2 != null) {
			windowPanel2.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.58f).SetEase (Ease.OutBack);
		} 
		if (tagLevel != null) {
			// The extra 0.1 s delay starts the tag with the next wave, 0.2 s after the window
			// starts.
			tagLevel.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.4f).SetEase (Ease.OutBack).SetDelay (0.1f);
		}
		yield return new WaitForSeconds (0.1f);
		if (messageText != null) {
			messageText.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.7f).SetEase (Ease.OutBack);
		}
		if (tagLevelTxt != null) {
			tagLevelTxt.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.83f).SetEase (Ease.OutBack);
		}
		yield return new WaitForSeconds (0.1f);
		if (xbuttonX != null) {
			xbuttonX.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.1f).SetEase (Ease.OutBack);
		}
		if (messageText2 != null) {
			messageText2.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.7f).SetEase (Ease.OutBack);
		}
		if (centralHints != null) {
			centralHints.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.7f).SetEase (Ease.OutBack);
		}

		#endregion
	}

	public void ShowWindow()
	{
		// Resetting to zero first makes the grow-in start from nothing even if the window was left
		// at full size.
		initializeWindow ();
		StartCoroutine (showWinCoroutine ());
	}

	public void closeWindow()
	{
		// Checks activeSelf, the panel's own flag, not whether it is visible through its parents.
		if (windowPanel.activeSelf == true) {
			hideWindowObject ();
		}
	}

	public void hideWindowObject()
	{
		if (windowPanel) {
			// Wobbles the scale by up to 0.1 for 0.45 s; the shrink below waits 0.4 s, so it
			// begins just before the punch ends.
			windowPanel.transform.DOPunchScale(new Vector3(0.1f,0.1f,0.1f) , 0.45f , 5 ,0);
			// The main panel is only scaled to zero and stays active.
			windowPanel.transform.DOScale (new Vector3 (0f, 0f, 0f), 0.45f).SetEase (Ease.InCirc).SetDelay(0.4f);

		}
	}

	public void hideWindowObject2()
	{
		if (windowPanel2 != null) {
			windowPanel2.transform.DOPunchScale(new Vector3(0.3f,0.3f,0.3f) , 0.45f , 5 ,0);
			// The callback fires after the 0.4 s delay plus the 0.45 s shrink, about 0.85 s after
			// the call.
			windowPanel2.transform.DOScale(new Vector3(0f,0f,0f) , 0.45f).SetEase(Ease.InCirc).SetDelay(0.4f).OnComplete(disableWindow2);
		}
	}

	public void disableWindow2()
	{
		// Expects windowPanel2 to be assigned; hideWindowObject2 only schedules this call when it
		// is.
		windowPanel2.SetActive (false);
	}
}
