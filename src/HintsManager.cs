/*
 * Tracks the scene's hints and broadcasts decreases to them. Only hints active in the hierarchy
 * count, both for the duplicate-id check at Start and for allHintsAchieved. The static onDecrease
 * event reaches every enabled Hint, and each one filters by its own id.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintsManager : MonoBehaviour{
	public delegate void DecreaseAction(int id, int amount);
	public static event DecreaseAction onDecrease;

	[Header("Hints")]
	public Hint[] m_hintsArray;

	[Header("Test Values")]
	public int _id;
	public int _amount;

	void Start ()
	{
		// Duplicate ids would let one event decrease several hints, so Start throws instead of
		// continuing.
		if(!idHintsDifferent())
			throw new System.ArgumentException("Existen IDs de Hints repetidos en la escena actual.");
	}

	public bool allHintsAchieved(){

		List<Hint> activeHints = getActiveHints();

		int hintsNumber = activeHints.Count;
		int achivedHints = 0;
		
		for(int i=0; i < hintsNumber; i++){
			if(activeHints[i].m_achieved)
				achivedHints++;
		}

		// With no active hints both counts are 0, so this returns true.
		if(achivedHints == hintsNumber)
			return true;
		else
			return false;
	}

	public bool idHintsDifferent(){

		List<Hint> activeHints = getActiveHints();
		int activeHintsNumber = activeHints.Count;

		for(int i = 0; i < activeHintsNumber-1; i++){
			for(int j = i + 1; j < activeHintsNumber; j++){
				if(activeHints[i].m_id == activeHints[j].m_id)
					return false;
			}
			
		}
		return true;
	}

	public void decreaseHints(){
		// Does nothing when no hint is enabled to subscribe.
		if(onDecrease != null)
			onDecrease(_id, _amount);
	}

	private List<Hint> getActiveHints(){
		List<Hint> activeHints = new List<Hint>();
		for(int i=0; i< m_hintsArray.Length; i++){
			if(m_hintsArray[i].gameObject.activeInHierarchy)
				activeHints.Add(m_hintsArray[i]);
		}
		return activeHints;
	}
	
}
