/*
 * Plays a splash in which the logo fades in and scales to unit size while a sound starts, then
 * picks a scene from saved flags and loads it. The comic scene is chosen on first launch or while
 * PolicyShown is unset, and IntroGame is chosen otherwise.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class PrivoDorSplash : MonoBehaviour
{
    public Transform ZenlenixLogo;
    public Transform ZenlenixBackground;
    public AudioClip zenlenixIntroSound;
    // Start is called before the first frame update
    void Start()
    {
        // Both tweens start after 0.5 s; the scale ends at 1.5 s, and its completion triggers
        // loadGame.
        ZenlenixLogo.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutQuad).SetDelay(0.5f).OnComplete(loadGame);
        ZenlenixLogo.GetComponent<Image>().DOFade(1, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        StartCoroutine(PlayAudioCoroutine());
    }

    public void loadGame()
    {
        StartCoroutine(GameLoadRoutine());
    }

    IEnumerator PlayAudioCoroutine()
    {
        yield return new WaitForSeconds(0.25f);
        transform.gameObject.GetComponent<AudioSource>().Play();
    }

    IEnumerator GameLoadRoutine()
    {
        var comicPlayed = PlayerPrefs.GetInt("ComicPlayed", 0);
        Debug.Log("过场动画");
        AsyncOperation op;
        if (comicPlayed == 0 || PlayerPrefs.GetInt("PolicyShown", 0) == 0)//第一次游戏加载comic 动画
        {
            PlayerPrefs.SetInt("ComicPlayed", 1);
            PlayerPrefs.SetInt("PolicyShown", 1);
            PlayerPrefs.SetInt("allowDataCollection", 1);

            op = SceneManager.LoadSceneAsync("KB Comic", LoadSceneMode.Additive);
        }
        else
        {
            op = SceneManager.LoadSceneAsync("IntroGame", LoadSceneMode.Additive);
        }

        // Activation is held back for 2 s, so the chosen scene appears no sooner than about 3.5 s
        // after Start.
        op.allowSceneActivation = false;
        yield return new WaitForSeconds(2);
        op.allowSceneActivation = true;

    }

}
