/*
 * Shows one win-condition counter: an icon loaded from Resources by id and a remaining amount that
 * counts down. Decreases arrive in two ways. setNewVal waits _duration seconds in a coroutine
 * before applying them. The static HintsManager.onDecrease event reaches the hint only while it is
 * enabled. decreaseCountHint subtracts, punches the scale through the required ZenlenixDTween, and
 * at zero swaps the number for the achieved icon. Ids with no resource path disable the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PrivoDor;


[RequireComponent(typeof(ZenlenixDTween))]
public class Hint : MonoBehaviour{

	[Header("Values")]
	public int m_id;
	public int m_amount;
	public bool m_achieved;

	[Header("UI elements")]
	public Image m_icon;
	public Text m_amountText;
	public Image m_achievedIcon;

	[Header("DOT Tween Punch Scale")]
    public Vector3 _punch;
	public int _vibrato;
	public float _elasticity;
	public string m_path;
	/// <summary>
	/// Set while setNewValCoroutine is waiting; any setNewVal call made in that window is dropped,
	/// not queued.
	/// </summary>
	bool _animationBusy = false;

	public WinCondition.conditionType conditionType;

	public bool readyForParticle;
		
	void OnEnable ()
	{
		HintsManager.onDecrease += decreaseCountHint;
	}

	void OnDisable ()
	{
		HintsManager.onDecrease -= decreaseCountHint;
		// Disabling stops a waiting setNewValCoroutine, so the next decrease must not find it busy.
		_animationBusy = false;
	}

	void Awake(){

		m_achieved = false;

		if(m_achievedIcon)
			m_achievedIcon.gameObject.SetActive(false);
		
		// Hints set up with a non-positive id or amount are hidden at wake-up, which also keeps
		// them out of HintsManager's list of active hints.
		if(m_id <= 0 || m_amount <= 0){
			Debug.Log("Id or amount in " + gameObject.name + " is equal or less than zero");
			gameObject.SetActive(false);
		}


	}

	public void set(){
       
        m_path = getPath(m_id);

		if(m_path != "_"){
			m_icon.sprite = ((Sprite)Resources.Load(m_path, typeof(Sprite)));
			m_amountText.text = m_amount.ToString();
		}
		else{
			Debug.Log("Id is not a valid element for " + gameObject.name);
			gameObject.SetActive(false);
		}

	}

	public void setNewVal(int id, int newVal,WinCondition.conditionType condType){

        // An empty m_path means no icon has been assigned yet, so the first call initializes the
        // hint with newVal as its starting amount instead of subtracting.
        if(m_path == ""){
            set(id, newVal);
			conditionType = condType;
            return;
        }

		// Subtracting newAmount later leaves m_amount equal to newVal, so the call moves the
		// counter down to newVal. For example, m_amount 10 and newVal 3 give newAmount 7, then 10
		// - 7 = 3. A newVal at or above the current count does nothing, and newVal 0 drives the
		// count to zero.
		int newAmount = m_amount - newVal;
		if(newAmount > 0 && gameObject.activeSelf){
			if(!_animationBusy){
				StartCoroutine(setNewValCoroutine(id, newAmount));
			}
		}

	}

	public void setNewVal(int id, int newVal){
		
        if(m_path == ""){
            set(id, newVal);
            return;
        }

		int newAmount = m_amount - newVal;
		if(newAmount > 0 && gameObject.activeSelf){
			if(!_animationBusy){
				// Only this overload raises readyForParticle, which stays true until the wait
				// ends.
				readyForParticle = true;
				StartCoroutine(setNewValCoroutine(id, newAmount));
			}
		}
	}

	IEnumerator setNewValCoroutine(int id, int new_amount){	

		_animationBusy = true;
		// m_amount is read again after the wait, so changes made meanwhile through onDecrease are
		// part of the result.
		yield return new WaitForSeconds(_duration);
		readyForParticle = false;
		decreaseCountHint(id, new_amount);
		// Reaching zero here plays the condition animation and sound; reaching zero through the
		// event alone does not.
		if(m_amount <= 0){
			GameControll.instance.cameraControll.gameHuds.tigerControl.playCondition();
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.conditionAchived,GameControll.instance.soundControll.transform.position);
		}
		_animationBusy = false;
	}

	public void set(int id, int amount){
		m_id = id;
		m_path = getPath(id);
		if(m_path != "_"){
			m_icon.sprite = ((Sprite)Resources.Load(m_path, typeof(Sprite)));
			m_amount = amount;
			m_amountText.text = m_amount.ToString();
		} else {
			gameObject.SetActive(false);
		}
	}

	public void setId(int id){
			m_id = id;
			m_path = getPath(id);
			if(m_path != "_"){
				m_icon.sprite = ((Sprite)Resources.Load(m_path, typeof(Sprite)));
			}
			else{
				Debug.Log("Id is not a valid element for " + gameObject.name);
				gameObject.SetActive(false);
			}
	}

	/// <summary>
	/// Only the number is updated; the achieved icon and hidden text set at zero stay as they are.
	/// </summary>
	public void setAmount(int amount){
		m_amount = amount;
		m_amountText.text = m_amount.ToString();
	}


	/// <summary>
	/// Used both as the coroutine delay and as the punch length.
	/// </summary>
	float _duration = 0.25f;
	bool _animateFlag = true;
	/// <summary>
	/// Events for other ids are ignored, so every enabled hint can share the one event. The amount
	/// is clamped at zero, and the punch plays only the first time zero is reached; later decreases
	/// keep the hint achieved without animating.
	/// </summary>
	public void decreaseCountHint(int id, int amount){
		if(id == m_id){

			m_amount -= amount;

			if(m_amount <= 0){

				m_amount = 0;

				if(m_achieved == false)
				doResortAnimation();

				m_achieved = true;

				m_achievedIcon.gameObject.SetActive(true);
				m_amountText.gameObject.SetActive(false);
			
			} else {
				m_amountText.text = m_amount.ToString();

				doResortAnimation();
			}
		}
	}

	public void doResortAnimation(){

		GetComponent<ZenlenixDTween>().DOPunchScale(transform, _punch, _duration, _vibrato, _elasticity);


	}



	/// <summary>
	/// Maps an element id to the Resources path of its icon. Several ids share a path, and any id
	/// not listed returns "_", which callers treat as invalid.
	/// </summary>
	string getPath(int idObj){

		switch(idObj){
			case 4:
				return "GUI_Hints/UI_minion_01";
			case 8:
				return "GUI_Hints/UI_gameblock_04";
			case 9:
				return "GUI_Hints/UI_gameblock_06";
			case 10:
				return "GUI_Hints/UI_gameblock_02";
			case 11:
				return "GUI_Hints/UI_gameblock_03";
			case 12:
				return "GUI_Hints/UI_gameblock_05";
			case 13:
				return "GUI_Hints/UI_sun_01";
			case 15:
				return "GUI_Hints/UI_ball_01";
			case 17:
				return "GUI_Hints/UI_rope_01";
			case 18:
				return "GUI_Hints/UI_alfiletero_01";
			case 20:
				return "GUI_Hints/UI_seguro_01";
			case 21:
				return "GUI_Hints/UI_bomba_01";
			case 16:
				return "GUI_Hints/UI_relleno_01";
			case 19:
				return "GUI_Hints/UI_alfiletero_01";
			case 14:
				return "GUI_Hints/UI_metalbox_01";
			case 22:
				return "GUI_Hints/UI_flechas_01";
			case 23:
				return "GUI_Hints/UI_quinque_01";
			case 24:
				return "GUI_Hints/UI_bomba_01";
			case 25:
				return "GUI_Hints/UI_fuegos_01";
			case 108:
				return "GUI_Hints/UI_gameblock_01";
			case 110:
				return "GUI_Hints/UI_relogbomba_01";
			case 111:
				return "GUI_Hints/UI_gema_01";
			case 112:
				return "GUI_Hints/UI_randBlock";
			case 113:
				return "GUI_Hints/UI_randObject";
			case 114:
				return "GUI_Hints/UI_maquinaCocer";
			case 115:
				return "GUI_Hints/UI_BolasBillar";
			case 116:
				return "GUI_Hints/UI_jaula";
			case 200:
				return "GUI_Hints/UI_maquinaCocer";
			case 210:
				return "GUI_Hints/UI_RelojArena";
			case 220:
				return "GUI_Hints/UI_Secuencia";
			case 230:
				return "GUI_Hints/UI_Iman";
			case 240:
				return "GUI_Hints/UI_Ruleta";
			case 250:
				return "GUI_Hints/UI_globo";
			case 260:
				return "GUI_Hints/UI_Ruleta";
			case 310:
				return "GUI_Hints/UI_Secuencia";
			case 320:
				return "GUI_Hints/UI_randBObject";
			case 330:
				return "GUI_Hints/UI_Mosca";
			case 370:
				return "GUI_Hints/UI2_Coin_01";
			case 510:
				return "GUI_Hints/UI_tortuga";
			case 520:
				return "GUI_Hints/UI_pollo";
			case 530:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			case 540:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			case 550:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			case 560:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			case 570:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			case 580:
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
		}
		return "_";
	}

}
