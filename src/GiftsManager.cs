using UnityEngine;

/// <summary>
/// The gifts and power-ups a player can be given; only the kinds are used here.
/// </summary>
public class GiftsManager : MonoBehaviour {

    public enum TypeOfPresent {
        Varita,
        Avion,
        Taladro,
        TNT,
        Unicornio,
        FlechasBombas,
        CincoMovimientos,
        Escudo
    }
}
