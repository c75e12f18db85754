using UnityEngine;

/// <summary>
/// The effect prefabs the level spawns, one slot per effect.
/// </summary>
public class VFXControll : MonoBehaviour {

    public GameObject doWoolyBlast;

    public Transform particleOnSelect;
    public Transform powHitBlock2;
    public Transform particleOilLamp;
    public Transform particleArrow;
    public Transform particleCross;
    public Transform particleBigCross;
    public Transform particleBomb;
    public Transform particleBigBomb;
    public Transform particleOpenBbomb;
    public Transform particleOnDestroyBlock;
    // One per block colour: yellow, red, blue, purple, green, orange.
    public Transform[] particleOnDestroyBlockByColor = new Transform[6];
    public Transform updateConditionPrefab;
    public Transform particleLaserAuto;
    public Transform particleLaserManual;
    public Transform voodieSpawn;
    public Transform particleDestroyReward;
}
