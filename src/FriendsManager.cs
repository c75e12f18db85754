/*
 * Keeps one scene-wide manager that turns profile pictures, saved as PNG files in the temporary
 * cache folder, into a dictionary of textures keyed by id, which FriendItemPF reads before
 * downloading. GetLocalFriendsProfilePics lists the files and starts LoadImages, which clears the
 * dictionary and decodes every file before its only yield.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

public class FriendsManager : MonoBehaviour {
    public static FriendsManager _instance;
    public Transform friendEntry;

    [Header("Friends Items")]
    public List<FriendItemPF> m_friendsItems;

    [Header("Local Profile Pics")]
    public Dictionary<string, Texture2D> m_localProfilePics;

    private void OnDisable() {
        StopAllCoroutines();
    }

    void Awake() {
        if (_instance == null)
            _instance = this;
        else {
            // The newer instance wins: the older component is destroyed and the static reference
            // moves to this one.
            Destroy(_instance);
            _instance = this;
        }

        // Created here, so FriendItemPF.getFBPicture must not run before this Awake.
        m_localProfilePics = new Dictionary<string, Texture2D>();
    }

    // Use this for initialization
    void Start() {
    }

    public void GetFriends() {
    }

    public void GetProfiles() {
    }

    public void GetLocalFriendsProfilePics() {
        string[] picNames = Directory.GetFiles(Application.temporaryCachePath, "*.png");

        StartCoroutine(LoadImages(picNames));
    }

    IEnumerator LoadImages(string[] profilePicNames) {
        // Clearing first lets a repeated call start fresh, without keys from an earlier load.
        m_localProfilePics.Clear();
        for (int i = 0; i < profilePicNames.Length; i++) {
            // Splitting removes the cache path, the separator (backslash or slash) and the
            // extension, leaving the id at index 2.
            string facebookID = profilePicNames[i].Split(new[] { Application.temporaryCachePath, "\\", "/", ".png" }, System.StringSplitOptions.None)[2];

            if (File.Exists(profilePicNames[i])) {
                var bytes = File.ReadAllBytes(profilePicNames[i]);
                // LoadImage resizes the texture to the decoded image, so 70×70 is only the
                // starting size.
                var tex = new Texture2D(70, 70);

                tex.LoadImage(bytes);
                m_localProfilePics.Add(facebookID, tex);
            }
        }

        // All files are loaded before this single yield, so the work finishes in the frame the
        // coroutine starts.
        yield return null;
    }

    public FriendItemPF searchFriend(string playfabID) {
        return null;
    }
}
