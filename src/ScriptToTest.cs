/// <summary>
/// Which component ParticleTester feeds: the level's VFXControll or an NPC.
/// </summary>
public enum ScriptToTest {
    VFXCONTROLL,
    NPC
}
