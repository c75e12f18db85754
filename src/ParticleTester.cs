/*
 * Lets the particle prefabs used by a VFXControll on the same object be swapped at run time, one
 * effect category at a time, from arrays set in the Inspector. PartToTest picks a category: it
 * points currentParticles at that category's array and reapplies its saved index through
 * ParticleIndex. ParticleIndex clamps the index, writes the chosen prefab into the matching
 * VFXControll fields and stores the index back into that category's field, so each category
 * remembers its last pick. Start replays the setters in a fixed order.
 */
using UnityEngine;

public class ParticleTester : MonoBehaviour {
    /// <summary>
    /// Read in Awake to decide which component is looked up, so changing it later does not change
    /// that lookup.
    /// </summary>
    [SerializeField] ScriptToTest scriptToTest;
    [Header("Particle Properties")]
    [SerializeField] ParticleToTest partToTest = ParticleToTest.MISSILES;

    [Space]
    [SerializeField] Transform[] voodieParticles;
    [Space]
    [SerializeField] Transform[] boxParticles;
    [Space]
    [SerializeField] Transform[] drillParticles;
    [Space]
    [SerializeField] Transform[] missileParticles;
    [Space]
    [SerializeField] Transform[] crossParticles;
    [Space]
    [SerializeField] Transform[] bigMissileParticles;
    [Space]
    [SerializeField] Transform[] bombParticles;
    [Space]
    [SerializeField] Transform[] boxDestParticles;
    /// <summary>
    /// The colour arrays are read with the same index as boxDestParticles, so each needs at least
    /// as many entries as that index reaches.
    /// </summary>
    [SerializeField] Transform[] boxDestParticlesBlue;
    [SerializeField] Transform[] boxDestParticlesGreen;
    [SerializeField] Transform[] boxDestParticlesOrange;
    [SerializeField] Transform[] boxDestParticlesPurple;
    [SerializeField] Transform[] boxDestParticlesRed;
    [SerializeField] Transform[] boxDestParticlesYellow;
    [Space]
    [SerializeField] Transform[] updateObjectiveParticles;
    [Space]
    [SerializeField] Transform[] tNTParticles;
    /// <summary>
    /// Read with the TNT index, in step with tNTParticles.
    /// </summary>
    [SerializeField] Transform[] tNTDoubleParticles;
    [Space]
    [SerializeField] Transform[] laserAutoParticles;
    [Space]
    [SerializeField] Transform[] laserManualParticles;
    [Space]
    [SerializeField] Transform[] spawnVoodieParticles;
    [Space]
    [SerializeField] Transform[] coinParticles; 
    [Space]
    [SerializeField] int voodieIndex;
    [Space]
    [SerializeField] int boxIndex;
    [Space]
    [SerializeField] int drillIndex;
    [Space]
    [SerializeField] int missileIndex;
    [Space]
    [SerializeField] int crossIndex;
    [Space]
    [SerializeField] int bigMissileIndex;
    [Space]
    [SerializeField] int bombIndex;
    [Space]
    [SerializeField] int boxDestIndex;
    [Space]
    [SerializeField] int updateObjectiveIndex;
    [Space]
    [SerializeField] int tNTIndex;
    [Space]
    [SerializeField] int laserAutoIndex;
    [Space]
    [SerializeField] int laserManualIndex;
    [Space]
    [SerializeField] int spawnVoodieIndex;
    [Space]
    [SerializeField] int coinIndex;


    /// <summary>
    /// The array for the active category. It stays null until SrcToTest or PartToTest assigns it,
    /// and while it is null no upper clamp is applied.
    /// </summary>
    Transform[] currentParticles;
    /// <summary>
    /// Not serialized, so it starts at 0. Start still ends on the category's saved index because
    /// PartToTest applies that index first.
    /// </summary>
    int particleIndex;

    public int ParticleIndex {
        get { return particleIndex; }
        set {
            // Example: a value of -2 becomes 2. With 3 entries in currentParticles, 5 is then
            // clamped to 2.
            particleIndex = Mathf.Abs(value);

            if(currentParticles != null && particleIndex >= currentParticles.Length) {
                particleIndex = currentParticles.Length - 1;
            }

            // In NPC mode only the index is stored; no VFXControll field is written.
            if(scriptToTest != ScriptToTest.NPC) {
                switch (partToTest) {
                    case ParticleToTest.BOXES:
                        vFXContoller.particleOnSelect = currentParticles[particleIndex];
                        boxIndex = particleIndex;
                        break;
                    case ParticleToTest.DRILL:
                        vFXContoller.powHitBlock2 = currentParticles[particleIndex];
                        drillIndex = particleIndex;
                        break;
                    case ParticleToTest.MISSILES:
                        vFXContoller.particleOilLamp = currentParticles[particleIndex];
                        // Missiles feed two fields with the same prefab.
                        vFXContoller.particleArrow = currentParticles[particleIndex];
                        missileIndex = particleIndex;
                        break;
                    case ParticleToTest.CROSS:
                        vFXContoller.particleCross = currentParticles[particleIndex];
                        crossIndex = particleIndex;
                        break;
                    case ParticleToTest.BIGMISSILES:
                        vFXContoller.particleBigCross = currentParticles[particleIndex];
                        bigMissileIndex = particleIndex;
                        break;
                    case ParticleToTest.BOMB:
                        vFXContoller.particleBomb = currentParticles[particleIndex];
                        bombIndex = particleIndex;
                        break;
                    case ParticleToTest.BOXDESTROY:
                        vFXContoller.particleOnDestroyBlock = currentParticles[particleIndex];

                        // The slot numbers, not the order of these lines, decide the colour:
                        // orange goes to slot 5 and green to slot 4.
                        vFXContoller.particleOnDestroyBlockByColor[0] = boxDestParticlesYellow[particleIndex];
                        vFXContoller.particleOnDestroyBlockByColor[1] = boxDestParticlesRed[particleIndex];
                        vFXContoller.particleOnDestroyBlockByColor[2] = boxDestParticlesBlue[particleIndex];
                        vFXContoller.particleOnDestroyBlockByColor[3] = boxDestParticlesPurple[particleIndex];
                        vFXContoller.particleOnDestroyBlockByColor[5] = boxDestParticlesOrange[particleIndex];
                        vFXContoller.particleOnDestroyBlockByColor[4] = boxDestParticlesGreen[particleIndex];

                        boxDestIndex = particleIndex;
                        break;
                    case ParticleToTest.UPDATEOBJ:
                        vFXContoller.updateConditionPrefab = currentParticles[particleIndex];
                        updateObjectiveIndex = particleIndex;
                        break;
                    case ParticleToTest.TNT:
                        vFXContoller.particleBigBomb = currentParticles[particleIndex];
                        // TNT sets a second field from tNTDoubleParticles at the same index.
                        vFXContoller.particleOpenBbomb = tNTDoubleParticles[particleIndex];
                        tNTIndex = particleIndex;
                        break;
                    case ParticleToTest.LASERAUTO:
                        vFXContoller.particleLaserAuto = currentParticles[particleIndex];
                        laserAutoIndex = particleIndex;
                        break;
                    case ParticleToTest.LASERMANUAL:
                        vFXContoller.particleLaserManual = currentParticles[particleIndex];
                        laserManualIndex = particleIndex;
                        break;
                    case ParticleToTest.VOODIESPAWN:
                        vFXContoller.voodieSpawn = currentParticles[particleIndex];
                        spawnVoodieIndex = particleIndex;
                        break;
                    case ParticleToTest.COIN:
                        vFXContoller.particleDestroyReward = currentParticles[particleIndex];
                        coinIndex = particleIndex;
                        break;
                    default:
                        // A category without its own case restores every field from each
                        // category's saved index, so every array must cover its saved index.
                        vFXContoller.particleOnSelect = boxParticles[boxIndex];
                        vFXContoller.powHitBlock2 = drillParticles[drillIndex];
                        vFXContoller.particleOilLamp = missileParticles[missileIndex];
                        vFXContoller.particleArrow = missileParticles[missileIndex];
                        vFXContoller.particleCross = crossParticles[crossIndex];
                        vFXContoller.particleBigCross = bigMissileParticles[bigMissileIndex];
                        vFXContoller.particleBomb = bombParticles[bombIndex];
                        vFXContoller.particleOnDestroyBlock = boxDestParticles[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[0] = boxDestParticlesYellow[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[1] = boxDestParticlesRed[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[2] = boxDestParticlesBlue[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[3] = boxDestParticlesPurple[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[5] = boxDestParticlesOrange[boxDestIndex];
                        vFXContoller.particleOnDestroyBlockByColor[4] = boxDestParticlesGreen[boxDestIndex];
                        vFXContoller.updateConditionPrefab = updateObjectiveParticles[updateObjectiveIndex];
                        vFXContoller.particleBigBomb = tNTParticles[tNTIndex];
                        vFXContoller.particleOpenBbomb = tNTDoubleParticles[tNTIndex];
                        vFXContoller.particleLaserAuto = laserAutoParticles[laserAutoIndex];
                        vFXContoller.particleLaserManual = laserManualParticles[laserManualIndex];
                        vFXContoller.voodieSpawn = spawnVoodieParticles[spawnVoodieIndex];
                        vFXContoller.particleDestroyReward = coinParticles[coinIndex];
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Switching category also applies that category's saved prefab at once, through ParticleIndex.
    /// </summary>
    public ParticleToTest PartToTest {
        get { return partToTest; }
        set {
            partToTest = value;
            switch (partToTest) {
                case ParticleToTest.BOXES:
                    currentParticles = boxParticles;
                    // Example: choosing DRILL with drillIndex 2 sets currentParticles to
                    // drillParticles. ParticleIndex = 2 then writes drillParticles[2] into
                    // powHitBlock2 and stores 2 back into drillIndex.
                    ParticleIndex = boxIndex;
                    break;
                case ParticleToTest.DRILL:
                    currentParticles = drillParticles;
                    ParticleIndex = drillIndex;
                    break;
                case ParticleToTest.MISSILES:
                    currentParticles = missileParticles;
                    ParticleIndex = missileIndex;
                    break;
                case ParticleToTest.CROSS:
                    currentParticles = crossParticles;
                    ParticleIndex = crossIndex;
                    break;
                case ParticleToTest.BIGMISSILES:
                    currentParticles = bigMissileParticles;
                    ParticleIndex = bigMissileIndex;
                    break;
                case ParticleToTest.BOMB:
                    currentParticles = bombParticles;
                    ParticleIndex = bombIndex;
                    break;
                case ParticleToTest.BOXDESTROY:
                    currentParticles = boxDestParticles;
                    ParticleIndex = boxDestIndex;
                    break;
                case ParticleToTest.UPDATEOBJ:
                    currentParticles = updateObjectiveParticles;
                    ParticleIndex = updateObjectiveIndex;
                    break;
                case ParticleToTest.TNT:
                    currentParticles = tNTParticles;
                    ParticleIndex = tNTIndex;
                    break;
                case ParticleToTest.LASERAUTO:
                    currentParticles = laserAutoParticles;
                    ParticleIndex = laserAutoIndex;
                    break;
                case ParticleToTest.LASERMANUAL:
                    currentParticles = laserManualParticles;
                    ParticleIndex = laserManualIndex;
                    break;
                case ParticleToTest.VOODIESPAWN:
                    currentParticles = spawnVoodieParticles;
                    ParticleIndex = spawnVoodieIndex;
                    break;
                case ParticleToTest.COIN:
                    currentParticles = coinParticles;
                    ParticleIndex = coinIndex;
                    break;
                // Leaves currentParticles and every VFXControll field as they were.
                default:
                    break;
            }
        }
    }

    public ScriptToTest SrcToTest {
        get { return scriptToTest; }
        set {
            scriptToTest = value;
            // Only NPC changes the arrays; any other value only records the mode, and PartToTest
            // does the rest.
            if(scriptToTest == ScriptToTest.NPC) {
                currentParticles = voodieParticles;
                ParticleIndex = voodieIndex;
            }
        }
    }

    /// <summary>
    /// Only set when Awake sees the VFXCONTROLL mode; otherwise it stays null and the NPC reference
    /// is fetched instead.
    /// </summary>
    VFXControll vFXContoller;
    NPC nPCController;

    void Awake() {
        // Exactly one of the two component references is looked up; the other stays null.
        if (SrcToTest == ScriptToTest.VFXCONTROLL) {
            vFXContoller = GetComponent<VFXControll>();
            return;
        }
        nPCController = GetComponent<NPC>();
    }

    // Use this for initialization
    void Start() {
        // Without the component Awake looked for, Start runs none of the setters.
        if(vFXContoller == null && nPCController == null) {
            return;
        }

        // The order matters. SrcToTest first selects voodieParticles for NPC. In the other modes
        // PartToTest selects the category array and applies its saved index, and the last line
        // reapplies that same index.
        SrcToTest = scriptToTest;

        if(scriptToTest != ScriptToTest.NPC) {
            PartToTest = partToTest;
        }

        ParticleIndex = particleIndex;
    }

    /// <summary>
    /// Moves an index by shift and wraps it within Length. Example: index 2 with Length 3 and shift
    /// 1 gives 0, and index 0 with shift -1 gives 2. The result stays in range only when Length is
    /// positive and shift is at least -Length.
    /// </summary>
    int OnNext(int index, int Length, int shift = 1) {
        return (index + shift + Length) % (Length);
    }
}
