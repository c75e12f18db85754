/*
 * One album cat slot that reacts to taps. A slot that is available but locked opens AlbumObject's
 * sell window if the stored "coins" balance covers Price, and otherwise opens the shop window. An
 * unlocked slot clears the crown and indicator tints of every slot in AlbumObject.CreatedCats,
 * marks itself, and stores the choice in the "SelectedCat" and "RandomSelectionActive" PlayerPrefs
 * keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumCatItem : MonoBehaviour {

	public Text Name;
	public GameObject NameObject;

	public Image PhotoContainder;

	public Image IndicadorOne;
	public Image IndicadorTwo;

	public GameObject Crown;
	public GameObject InfoButton;
	public GameObject PrizeElement;
	public Text PrizeText;

	public int Price;
	public bool Available;
	public bool Unlocked;
	public bool isItRandomSpace = false;
	public int index;

	public GameObject ExclusiveElements;
	public Text ExclusiveText;
	public GameObject LevelUnockElements;
	public Text LevelUnlockText;
	public Text LevelUnlockNumber;
	public Text TimerText;

	public GameObject NotificationObject;
	public GameObject RandomElement;

	public AlbumController AlbumObject;
	Color32 LockedColor = new Color32(80, 89, 92, 255);
	Color32 NormalColor = new Color32(255, 255, 255, 255);
	Color32 SelectedColor = new Color32(249, 174, 62, 255);

	public Sprite crownBW;
	public Sprite crownSprite;

	public Material grayScaleMat;

	public void ChangeSelectedCat () {
		// Slots with Available false ignore the tap.
		if (Available && !Unlocked) {
			if (PlayerPrefs.GetInt("coins") >= Price)
				AlbumObject.OpenSellWindow(index, Price);
			else
				AlbumObject.OpenShopWindow();
		} else if(Available && Unlocked) {
			// Clearing every slot first leaves only the tapped slot crowned and highlighted.
			for(int i = 0; i < AlbumObject.CreatedCats.Count; i++){
				AlbumObject.CreatedCats[i].Crown.GetComponent<Image>().sprite = crownBW;
				AlbumObject.CreatedCats[i].IndicadorOne.color = NormalColor;
				AlbumObject.CreatedCats[i].IndicadorTwo.color = NormalColor;
			}
			if (!isItRandomSpace) {
				PlayerPrefs.SetInt("SelectedCat", index);
				Crown.GetComponent<Image>().sprite = crownSprite;
				IndicadorOne.color = SelectedColor;
				IndicadorTwo.color = SelectedColor;
				PlayerPrefs.SetInt("RandomSelectionActive", 0);
			} else {
				// The random slot stores a drawn cat rather than its own index. avaibleCats must
				// not be empty: Random.Range(0, 0) returns 0, and indexing an empty list would
				// throw.
				int rndMax = GameControll.instance.avaibleCats.Count;
				int rnd = Random.Range(0, rndMax);
				PlayerPrefs.SetInt("SelectedCat", GameControll.instance.avaibleCats[rnd]);
				
				Crown.GetComponent<Image>().sprite = crownSprite;
				IndicadorOne.color = SelectedColor;
				IndicadorTwo.color = SelectedColor;
				// A value of 1 records that the stored cat came from the random slot; the direct
				// branch writes 0.
				PlayerPrefs.SetInt("RandomSelectionActive", 1);
			}
		}
	}
	/// <summary>
	/// Shares the purchase branch with ChangeSelectedCat. An unlocked regular slot hides its
	/// notification and opens the info window instead of selecting, while the random slot repeats
	/// the random selection.
	/// </summary>
	public void CheckInfo () {
		if (Available && !Unlocked) {
			if (PlayerPrefs.GetInt("coins") >= Price)
				AlbumObject.OpenSellWindow(index, Price);
			else
				AlbumObject.OpenShopWindow();
		} else if(Available && Unlocked) {
			if (!isItRandomSpace) {
				NotificationObject.SetActive(false);
				AlbumObject.OpenInfoWindow(index);

			} else {
				for(int i = 0; i < AlbumObject.CreatedCats.Count; i++){
					AlbumObject.CreatedCats[i].Crown.GetComponent<Image>().sprite = crownBW;
					AlbumObject.CreatedCats[i].IndicadorOne.color = NormalColor;
					AlbumObject.CreatedCats[i].IndicadorTwo.color = NormalColor;
				}
				int rndMax = GameControll.instance.avaibleCats.Count;
				int rnd = Random.Range(0, rndMax);
				PlayerPrefs.SetInt("SelectedCat", GameControll.instance.avaibleCats[rnd]);
				
				Crown.GetComponent<Image>().sprite = crownSprite;
				IndicadorOne.color = SelectedColor;
				IndicadorTwo.color = SelectedColor;
				PlayerPrefs.SetInt("RandomSelectionActive", 1);
			}
		}
	}
}
