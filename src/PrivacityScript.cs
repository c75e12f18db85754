/*
 * Runs a consent screen. Start fills its labels from the DataBase component and, if it finds a
 * splash object by name, hides that object's logo and fades its background out. evaluateToggle
 * unlocks play and stores allowDataCollection from the toggles, so it has to run after every
 * toggle change. playGame fades that background back in, marks the policy as shown, loads the
 * comic scene and hides this screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PrivacityScript : MonoBehaviour
{

    public GameObject playDisable;
    public Button playEnable;
    public Toggle AceptPolitc;
    public Toggle ageFifteen;
    public Toggle ageSixteen;
    public GameObject buttonClose;

    public Text titleInfoTxt;
    public Text subTitlePolicyAndTermsTxt;
    public Text labelPolicyButtonsTxt;
    public Text labelTermsButtonsTxt;
    public Text labelAgeTxt;
    public Text labelRangeAge15Txt;
    public Text labelRangeAge16Txt;
    public Text labelAcceptTxt;
    public Text labelPlayButtonsTxt;
    public Text labelPlayButtonsTxt2;
    // Start is called before the first frame update

    GameObject goZenlenix;
    void Start()
    {

        // The lookup is by object name; when no such object exists, the fades here and in
        // loadGameCoroutine are skipped.
        goZenlenix = GameObject.Find("PrivoDorSplash");
        if (goZenlenix != null)
        {
            goZenlenix.GetComponent<PrivoDorSplash>().ZenlenixLogo.gameObject.SetActive(false);
            goZenlenix.GetComponent<PrivoDorSplash>().ZenlenixBackground.GetComponent<Image>().DOFade(0, 1);
        }

        // Every label is looked up in the DataBase component on this object, and both play labels
        // share one key.
        titleInfoTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_title");
        subTitlePolicyAndTermsTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_subTitle");
        labelPolicyButtonsTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_policyButton");
        labelTermsButtonsTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_termsButton");
        labelAgeTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_ageQuestion");
        labelRangeAge15Txt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_age15");
        labelRangeAge16Txt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_age16");
        labelAcceptTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_accept");
        labelPlayButtonsTxt.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_play");
        labelPlayButtonsTxt2.text = gameObject.GetComponent<DataBase>().getInGameText("PPTC_play");
        

    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void playGame()
    {
        // One tap is enough: a second one during the wait would load the comic twice.
        playEnable.interactable = false;
        StartCoroutine(loadGameCoroutine());

    }

    public void SendPrivacy()
    {
        Application.OpenURL("https://www.iubenda.com/privacy-policy/00000000/full-legal/");


    }

    public void SendTerms()
    {
        Application.OpenURL("https://www.iubenda.com/terms-and-conditions/00000000/");


    }

    /// <summary>
    /// Recomputes the state from the current toggles alone, so repeated calls give the same result.
    /// </summary>
    public void evaluateToggle()
    {
        // Librar de 16 o mayors
        if (AceptPolitc.isOn && ageFifteen.isOn)
        {
            // If both age toggles are on, this first branch wins and data collection is stored as
            // 0.
            playEnable.interactable = true;
            playDisable.gameObject.SetActive(false);
            PlayerPrefs.SetInt("allowDataCollection", 0);
            Debug.Log("Disabling data collection");
        }
        // Mayor de 13 y menor de 16
        else if (AceptPolitc.isOn && ageSixteen.isOn)
        {
            playEnable.interactable = true;
            playDisable.gameObject.SetActive(false);
            PlayerPrefs.SetInt("allowDataCollection", 1);
            Debug.Log("Enabling data collection");
        }
        else
        {
            // This fallback also stores 0, so unchecking a toggle withdraws an earlier 1.
            playEnable.interactable = false;
            playDisable.gameObject.SetActive(true);
            PlayerPrefs.SetInt("allowDataCollection", 0);
            Debug.Log("Disabling data collection");
        }

    }

    IEnumerator loadGameCoroutine()
    {
        if (goZenlenix != null)
        {
            // Restores the splash background over one second, matching the wait below.
            goZenlenix.GetComponent<PrivoDorSplash>().ZenlenixBackground.GetComponent<Image>().DOFade(1, 1);
        }

        // This is set before the wait, so it holds even if the screen is disabled mid-wait.
        PlayerPrefs.SetInt("PolicyShown", 1);

        yield return new WaitForSeconds(1);
        // Additive loading keeps the current scene loaded beneath the comic.
        var op = SceneManager.LoadSceneAsync("KB Comic", LoadSceneMode.Additive);
        op.allowSceneActivation = true;

        // Disabling this object stops its coroutines, which is why this comes last; the scene load
        // has already begun.
        this.gameObject.SetActive(false);

    }
}
