using UnityEngine;

/// <summary>
/// Holds sx, sy, freeRow and block values set in the Inspector; it has no behaviour of its own.
/// </summary>
public class OrnamentSize : MonoBehaviour {
    
    public int sx;
    public int sy;
    public int freeRow;
    public bool block;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
