using UnityEngine;

/// <summary>
/// The star that flies to the stars bar; holds the material the HUD gives a lit star.
/// </summary>
public class PickupStarAnimation : MonoBehaviour {

    public Material activatedStarMaterial;
}
