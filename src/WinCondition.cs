using UnityEngine;

/// <summary>
/// A goal of the level; conditionType tells what its hint counts.
/// </summary>
public class WinCondition : MonoBehaviour {

    public enum conditionType {
        ELEMENTS,
        NPCS
    }
}
