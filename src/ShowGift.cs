using UnityEngine;
using DG.Tweening;

/// <summary>
/// The gift revealed when the present opens: show turns it on and pops it up to full size.
/// </summary>
public class ShowGift : MonoBehaviour {

    public void show() {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }
}
