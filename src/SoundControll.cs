using UnityEngine;

/// <summary>
/// The level's sound clips, and the few sounds it plays itself.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundControll : MonoBehaviour {

    [Header("Windows:")]
    public AudioClip openWindow;
    public AudioClip closeWindow;
    public AudioClip enterStore;
    public AudioClip achievementSound;

    [Header("Power ups:")]
    public AudioClip selectPowerUp;
    public AudioClip deselectPowerUp;
    public AudioClip buyPowerUp;
    public AudioClip buyItem;

    [Header("Rewards:")]
    public AudioClip conditionAchived;
    public AudioClip rewardDestroy;
    public AudioClip[] coinSounds;
    // One per star, first to third.
    public AudioClip[] starSounds;

    [Header("Wooly blast:")]
    public AudioClip doWoolyBlast;
    public AudioClip voiceWoolyBlast;

    [Header("Tiger:")]
    public AudioClip[] tigerSounds;
    public float tigerVolumen = 1f;

    public void playBuyItem() {
        Debug.Log("SoundControll.playBuyItem");
        AudioSource.PlayClipAtPoint(buyItem, transform.position);
    }

    public void playStarSound(int star) {
        Debug.Log("SoundControll.playStarSound " + star);
        AudioSource.PlayClipAtPoint(starSounds[star - 1], transform.position);
    }

    /// <summary>
    /// Plays the clip on this object's AudioSource with a pitch between 0.9 and 1.1.
    /// </summary>
    public void playClipWithRandomPitch(AudioClip clip, float volume) {
        Debug.Log("SoundControll.playClipWithRandomPitch " + (clip != null ? clip.name : "null"));
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = Random.Range(0.9f, 1.1f);
        source.Play();
    }
}
