/*
 * Holds one friend entry's profile data and shows its 70×70 profile picture. The getFBPicture
 * coroutine first shows any copy held in FriendsManager's in-memory picture dictionary under this
 * entry's id. It then downloads the picture again, saves it as a PNG in the temporary cache folder
 * and replaces the sprite.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class FriendItemPF : MonoBehaviour {
    [Header("Profile Attributes")]
    public string _usernameString;

    [Header("Profile Objects")]
    public Image _profilePic;
    public string _facebookID = "";
    public string _photoID;

    [Header("PlayFab Properties")]
    public string _playfabID;

    [Header("Lives")]
    public bool _liveSent;

    void Start() {
    }

    public IEnumerator getFBPicture() {
        // Filled by FriendsManager.LoadImages from the PNG files that this coroutine writes.
        var lpPics = FriendsManager._instance.m_localProfilePics;
        var friendPic = new Texture2D(70, 70);

        // With no cached copy, nothing is shown until the download succeeds.
        if (lpPics.ContainsKey(_facebookID)) {
            friendPic = lpPics[_facebookID];
            _profilePic.sprite = Sprite.Create(friendPic, new Rect(0.0f, 0.0f, friendPic.width, friendPic.height), new Vector2());
        }

        // The cached picture is always downloaded again, and a good download replaces the image on
        // the disk and on screen.
        var www = new WWW("http://graph.facebook.com/" + _facebookID + "/picture?type=square&height=70&width=70");

        yield return www;

        // On a failed download, the cached sprite, if any, stays on screen and nothing is written.
        if (!string.IsNullOrEmpty(www.error)) {
            yield break;
        }

        friendPic = new Texture2D(70, 70);
        www.LoadImageIntoTexture(friendPic);

        byte[] bytes = friendPic.EncodeToPNG();

        // Naming the file <id>.png lets LoadImages recover the id as the dictionary key when it
        // next reads the folder.
        File.WriteAllBytes(Path.Combine(Application.temporaryCachePath, _facebookID + ".png"), bytes);

        _profilePic.sprite = Sprite.Create(friendPic, new Rect(0.0f, 0.0f, friendPic.width, friendPic.height), new Vector2());
    }
}
