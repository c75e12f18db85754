// The start: does the host's part and no more. Builds the launch scene as the scene holds it,
// starts the game and runs a few seconds of frames; the log prints as it goes.
using UnityEngine;
using UnityEngine.UI;

var launch = new GameObject("Launch");
launch.AddComponent<GameData>();
var sdk = new GameObject("MarReceive");
sdk.transform.SetParent(launch.transform);
sdk.AddComponent<MarReceive>();
sdk.AddComponent<ExampleLogin>();
sdk.AddComponent<ExamplePay>();
new GameObject("ExampleAds").AddComponent<ExampleAds>().transform.SetParent(launch.transform);

var splash = new GameObject("PrivoDorSplash").AddComponent<PrivoDorSplash>();
var audio = splash.gameObject.AddComponent<AudioSource>();
audio.playOnAwake = false;
audio.clip = splash.zenlenixIntroSound = Resources.Load<AudioClip>("Sounds/zenlenixIntro");
var logo = new GameObject("Logo", typeof(RectTransform), typeof(Image));
logo.transform.SetParent(splash.transform);
logo.transform.localScale = Vector3.zero;
splash.ZenlenixLogo = logo.transform;
var background = new GameObject("Background", typeof(RectTransform), typeof(Image));
background.transform.SetParent(splash.transform);
splash.ZenlenixBackground = background.transform;

Host.Play();
Host.Run(4f);
Debug.Log("Logo scale " + logo.transform.localScale + ", alpha " + logo.GetComponent<Image>().color.a
    + "; debug option containers: " + SRDebug.Instance.OptionContainers.Count
    + "; logged in: " + MarReceive.GetInstance().isLogin
    + "; scenes loaded: " + string.Join(", ", UnityEngine.SceneManagement.SceneManager.Loaded));
