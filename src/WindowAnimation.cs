using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pop-up window: ShowWindow turns its object on and scales it up from nothing, HideWindow
/// scales it back down and turns it off. IsClosed says which of the two was asked last.
/// </summary>
public class WindowAnimation : MonoBehaviour {

    bool isClosed = true;

    public bool IsClosed {
        get { return isClosed; }
    }

    public void ShowWindow() {
        isClosed = false;
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBack);
    }

    public void HideWindow() {
        isClosed = true;
        transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(endHideWindow);
    }

    void endHideWindow() {
        // A ShowWindow during the closing scale keeps the window open.
        if (isClosed) {
            gameObject.SetActive(false);
        }
    }
}
