/*
 * Sets the medal image from the stored "DailyLevel" on start and again whenever PromoteRank is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalController : MonoBehaviour{

	public Image medalImage;
	public Sprite[] medalsSprites;
	int level;
	
	// Use this for initialization
	void Start ()
		{
			level = PlayerPrefs.GetInt("DailyLevel");

			ChangeMedal(level);
		}

	public void PromoteRank()
		{
			ChangeMedal(PlayerPrefs.GetInt("DailyLevel"));
		}

	public void ChangeMedal(int level)
		{
		// Once "atMaxDailyLevel" is nonzero, the last sprite is shown whatever the level.
		// Otherwise levels 1 to 6 pick sprites 0 to 5, level 7 reuses sprite 5, and any other
		// level falls back to sprite 0, so medalsSprites needs at least six entries.
		if (PlayerPrefs.GetInt("atMaxDailyLevel") == 0)
			{
				switch (level)
					{
					case 1:
						medalImage.sprite = medalsSprites[0];
						break;

					case 2:
						medalImage.sprite = medalsSprites[1];
						break;

					case 3:
						medalImage.sprite = medalsSprites[2];
						break;

					case 4:
						medalImage.sprite = medalsSprites[3];
						break;

					case 5:
						medalImage.sprite = medalsSprites[4];
						break;

					case 6:
						medalImage.sprite = medalsSprites[5];
						break;

					case 7:
						medalImage.sprite = medalsSprites[5];
						break;

					default:
					medalImage.sprite = medalsSprites[0];
						break;
					}
			}
		else
			{
				medalImage.sprite = medalsSprites[5];
			}
		}
}
