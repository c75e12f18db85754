/*
 * Shows the notification object on start when an achievement reward is available.
 */
using UnityEngine;

public class AchivementsNotifications : MonoBehaviour {
	public GameObject notificationObject;
	
	void Start () {
		if (GameControll.instance.dataBase.availableAchievementReward()) {
			notificationObject.SetActive(true);
		}
	}

}
