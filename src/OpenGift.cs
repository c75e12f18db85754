/*
 * Opens a gift. click hides the button and starts the gift animation. After 0.7 seconds it shows
 * the gift through ShowGift, enables its AudioSource and hides the animation object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class OpenGift : MonoBehaviour
{
    public GameObject AnimationGift;
    public GameObject gift;
    public Button btn;
    void Start()
    {
    }   
    void Update()
    {

    }

    public void click()
    {
        AnimationGift.GetComponent<Animator>().enabled = true;
        btn.gameObject.SetActive(false);
        StartCoroutine(espera());
    }

    IEnumerator espera()
    {
        yield return new WaitForSeconds(0.7f);
        gift.GetComponent<ShowGift>().show();
        gift.GetComponent<AudioSource>().enabled = true;
        AnimationGift.SetActive(false);
    }
}
