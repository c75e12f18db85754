/// <summary>
/// The effect ParticleTester swaps; ALL sets every effect from its own stored index.
/// </summary>
public enum ParticleToTest {
    BOXES,
    DRILL,
    MISSILES,
    CROSS,
    BIGMISSILES,
    BOMB,
    BOXDESTROY,
    UPDATEOBJ,
    TNT,
    LASERAUTO,
    LASERMANUAL,
    VOODIESPAWN,
    COIN,
    ALL
}
