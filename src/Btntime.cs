/*
 * Locks its Button for about three seconds after each click. OnClick disables it and sets isClick;
 * Update adds frame time until gapTime passes 3, then re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;
public class Btntime : MonoBehaviour {
    Button btn;
    public bool isClick;
    public float gapTime;

    private void OnEnable()
    {
        btn = GetComponent<Button>();
        // Removing first keeps a single listener when the object is re-enabled.
        btn.onClick.RemoveListener(OnClick);
        btn.onClick.AddListener(OnClick);
    }


    // Update is called once per frame
    void Update()
    {
        if(isClick == true)
        {
            gapTime += Time.deltaTime;
            if(gapTime > 3)
            {
                gapTime = 0;
                btn.interactable = true;
                isClick = false;
            }
        }
    }

    void OnClick()
    {
        isClick = true;
        btn.interactable = false;
    }
}
