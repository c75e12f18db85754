/*
 * Tests the game's visual-effect components in a simulated scene. Each test builds objects with
 * SceneTest's Make and Set, advances time with Host.Frame or Host.Run, and then checks positions,
 * angles, colours and material values against numbers worked out by hand. Set returns the
 * component it was given, so calls can be chained and the last one can assign a public member. The
 * static helpers at the top build straight-line curves and placed transforms, and compare results
 * within a tolerance. Each expected number depends on how much scene time the Host calls before it
 * have run, so any reordering or change to those calls means redoing the arithmetic.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The visual effects (jobs 34-47), placed on objects as their prefabs hold them, run through Host.</summary>
public class EffectTests : SceneTest
{
    /// <summary>
    /// Both keys get the slope (to - from) as their in and out tangents, so the curve between them
    /// is the straight line. For example, Linear(1, 0.5f) gives 0.75 at time 0.5.
    /// </summary>
    static AnimationCurve Linear(float from, float to)
    {
        return new AnimationCurve(new Keyframe(0, from, to - from, to - from), new Keyframe(1, to, to - from, to - from));
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates even under a parent.
    /// For example, Head at (10,4) under Target at (10,0) ends up with local position (0,4).
    /// </summary>
    static Transform Point(string name, float x, float y, Transform parent = null)
    {
        var t = new GameObject(name).transform;
        t.SetParent(parent);
        t.position = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>
    /// The distance must be strictly below the tolerance, which is 0.01 by default; the failure
    /// message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// Unlike the vector overload, both ends of the range are inclusive.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.01f)
    {
        Assert.InRange(actual, expected - within, expected + within);
    }

    static void Same(Color expected, Color actual) { Assert.True(expected == actual, "expected " + expected + ", got " + actual); }

    /// <summary>
    /// Points the changer at this one renderer's "_TintColor", so a test can read the colour it
    /// sets back through material.GetColor("_TintColor").
    /// </summary>
    static MaterialPropertyChanger Changer(ParticleSystemRenderer renderer)
    {
        return Set(Set(renderer.gameObject.AddComponent<MaterialPropertyChanger>(), "particleSystems", new[] { renderer }), "propertyName", "_TintColor");
    }

    [Fact]
    public void FrostingBlobFliesAlongItsCurveFromTheCupcakeThenSplashesAndIsDestroyed()
    {
        // The inactive parent keeps the template blob out of play, so the later FindObjectOfType
        // finds only the copy that CreateFrostingBlob spawns.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var blob = Make<FrostingBlobController>("FrostingBlob", prefabs.transform);
        blob.gameObject.AddComponent<SpriteRenderer>();
        Set(Set(blob.gameObject.AddComponent<BezierCurvesBehaviour>(), "setablePoints", true), "timeCurve", Linear(0, 1)).bezierDuration = 1;
        var splash = Make<ParticleSystem>("Splash", blob.transform);
        // The splash starts hidden; the blob is expected to show it and start it playing on
        // arrival.
        splash.gameObject.SetActive(false);
        Set(blob, "partSystem", splash);
        Changer(Make<ParticleSystemRenderer>("Drops", blob.transform));
        var cupcake = Make<CupcakeController>("Cupcake");
        var icing = cupcake.gameObject.AddComponent<ParticleSystemRenderer>();
        Changer(icing);
        // The first of the two colours, black, is expected on the blob's sprite, on its drops'
        // tint and on the cupcake's icing tint.
        Set(Set(cupcake, "bezierPoint", Point("Control", 0, 4)), "frostingPrefab", blob).color = new[] { Color.black, Color.white };
        // With the cupcake at the origin, Control (0,4) and Head (10,4) as middle points and
        // Target (10,0) as the end, the cubic weights 1/8, 3/8, 3/8, 1/8 at half time give x =
        // 3.75 + 1.25 = 5 and y = 1.5 + 1.5 = 3.
        var target = Point("Target", 10, 0);
        Point("Head", 10, 4, target);
        Host.Frame();

        cupcake.CreateFrostingBlob(target);
        var flying = Object.FindObjectOfType<FrostingBlobController>();
        Same(Color.black, flying.GetComponent<SpriteRenderer>().color);
        Same(Color.black, flying.GetComponentInChildren<ParticleSystemRenderer>().material.GetColor("_TintColor"));
        Same(Color.black, icing.material.GetColor("_TintColor"));
        Near(Vector3.zero, flying.transform.position);
        Host.Run(0.5f);
        Near(new Vector3(5, 3, 0), flying.transform.position);   // cubic Bezier at half time
        // By now 1.05 s have passed, just over the 1 s bezierDuration, so the blob has landed
        // within 0.2 of the target.
        Host.Run(0.55f);
        Near(target.position, flying.transform.position, 0.2f);
        var splashed = flying.transform.Find("Splash").GetComponent<ParticleSystem>();
        Assert.True(splashed.gameObject.activeSelf && splashed.isPlaying);
        Assert.Equal(new[] { "drop" }, flying.GetComponent<Animator>().triggers);
        // The blob has to last until about 2.95 s after spawning and be gone by about 3.15 s.
        Host.Run(1.9f);
        Assert.True(flying);
        Host.Run(0.2f);
        Assert.False(flying);
    }

    /// <summary>
    /// The flight takes bezierDuration (1 s). With loop set, it starts again every systemDuration
    /// (2 s). The end point is turned 90 degrees about z, and the flier turns toward that angle.
    /// </summary>
    BezierCurvesBehaviour Flyer(bool loop)
    {
        var fly = Make<BezierCurvesBehaviour>("Flyer");
        fly.bezierPoints = new[] { Point("P0", 0, 0), Point("P1", 0, 4), Point("P2", 10, 4), Point("P3", 10, 0) };
        fly.bezierPoints[3].rotation = Quaternion.Euler(0, 0, 90);
        Set(Set(Set(fly, "timeCurve", Linear(0, 1)), "loop", loop), "systemDuration", 2f).bezierDuration = 1;
        return fly;
    }

    [Fact]
    public void BezierFlightMovesAndTurnsAlongTheCurveAndHoldsTheEndPose()
    {
        var fly = Flyer(false);
        Host.Run(0.5f);
        Near(new Vector3(5, 3, 0), fly.transform.position);
        Near(11.25f, fly.transform.eulerAngles.z);   // 90 x 0.5^3
        // After 3 s in total, well past the 1 s flight, the flier must hold the end point's
        // position and its 90 degree angle.
        Host.Run(2.5f);
        Near(new Vector3(10, 0, 0), fly.transform.position, 0.2f);
        Near(90f, fly.transform.eulerAngles.z, 1f);
    }

    [Fact]
    public void BezierLoopRestartsTheFlightAfterSystemDurationAndTogglingLoopRestartsIt()
    {
        var fly = Flyer(true);
        var sparks = fly.gameObject.AddComponent<ParticleSystem>();
        Set(fly, "particleSys", sparks);
        // At 1.5 s the flight is over, but the 2 s systemDuration has not yet run out, so the
        // flier waits at the end point.
        Host.Run(1.5f);
        Near(new Vector3(10, 0, 0), fly.transform.position, 0.2f);
        // At 2.5 s the second flight, started at 2 s, is halfway through, which again gives (5,3).
        Host.Run(1f);
        Near(new Vector3(5, 3, 0), fly.transform.position, 0.5f);
        Assert.True(sparks.isPlaying);
        // Turning loop off must restart the flight at once, so one frame later x is back near the
        // first point.
        Set(fly, "loop", false);
        Host.Frame();
        Assert.InRange(fly.transform.position.x, 0f, 0.1f);
    }

    [Fact]
    public void FireworksBlendEachParticleTintToAGradientColourWithFixedAlphaAndRepeat()
    {
        var fireworks = Make<FireworksColorPicker>("Fireworks");
        var gradient = new Gradient();
        gradient.SetKeys(new[] { new GradientColorKey(new Color(0, 0, 1), 0) }, new[] { new GradientAlphaKey(1, 0) });
        Set(fireworks, "gradient", gradient);
        var sparks = new[] { Make<ParticleSystem>("Sparks", fireworks.transform), Make<ParticleSystem>("Trail", fireworks.transform) }
            .Select(s => s.GetComponent<ParticleSystemRenderer>()).ToArray();
        // After a single frame the tint has only just started its blend toward the gradient
        // colour, so its alpha is still small.
        Host.Frame();
        Assert.InRange(sparks[0].material.GetColor("_TintColor").a, 0.01f, 0.1f);
        Host.Run(0.3f);
        // The gradient's alpha key is 1, yet the tint ends at alpha 0.45, which shows that the
        // alpha is fixed and not taken from the gradient.
        foreach (var s in sparks) Same(new Color(0, 0, 1, 0.45f), s.material.GetColor("_TintColor"));
        // Changing the gradient after the first blend must be picked up within the next 6 s, which
        // shows that the colour is picked again and again.
        gradient.SetKeys(new[] { new GradientColorKey(new Color(0, 1, 0), 0) }, new[] { new GradientAlphaKey(1, 0) });
        Host.Run(6f);
        foreach (var s in sparks) Same(new Color(0, 1, 0, 0.45f), s.material.GetColor("_TintColor"));
    }

    [Theory]
    [InlineData(UpAxisType.XAXIS, 0, 2, 1)]
    [InlineData(UpAxisType.YAXIS, 1, 0, 2)]
    [InlineData(UpAxisType.ZAXIS, 2, 1, 0)]
    public void ParticleCircleDrivesTheUpAxisWithHValueAndTheOtherTwoWithSineAndCosine(UpAxisType up, int upAxis, int sinAxis, int cosAxis)
    {
        var ps = Make<ParticleSystem>("Circle");
        Set(Set(Set(ps.gameObject.AddComponent<ParticleCircle>(), "upAxis", up), "hValue", 2f), "resolution", 5f);
        Host.Frame();
        var vel = ps.velocityOverLifetime;
        var axes = new[] { vel.x, vel.y, vel.z };
        Assert.True(vel.enabled);
        // The start speed is zeroed, so only the velocity-over-lifetime curves move the particles.
        Assert.Equal(0f, ps.main.startSpeed.constant);
        Near(20f, axes[upAxis].Evaluate(0.6f));
        // The sine and cosine curves have amplitude 10 and make one full turn over the particle's
        // lifetime: the sine peaks at 0.25, and the cosine starts at 10 and reaches -10 at 0.5.
        Near(10f, axes[sinAxis].Evaluate(0.25f));
        Near(0f, axes[sinAxis].Evaluate(0.5f));
        Near(10f, axes[cosAxis].Evaluate(0f));
        Near(-10f, axes[cosAxis].Evaluate(0.5f));
    }

    static SpriteRenderer Leaf(string name, bool loop)
    {
        var leaf = Make<SpriteRenderer>(name);
        var path = leaf.gameObject.AddComponent<ParticlePath>();
        // The path runs A(0,0) to B(10,0), then to C(10,10). The end angle range and the system
        // duration range are both single values, so the timings are fixed.
        Set(path, "pathPoints", new[] { Point("A", 0, 0), Point("B", 10, 0), Point("C", 10, 10) });
        Set(Set(Set(path, "timeCurve", Linear(0, 1)), "yPosCurve", new AnimationCurve()), "zRotationCurve", Linear(0, 1));
        Set(Set(Set(path, "endZRotationRange", new Vector2(90, 90)), "systemDurationRange", new Vector2(1, 1)), "loop", loop);
        Set(path, "pathDuration", 1f);
        return leaf;
    }

    [Fact]
    public void ParticlePathFadesInWalksThePathFadesOutAndStartsOver()
    {
        var leaf = Leaf("Leaf", true);
        // The non-looping twin walks the same path, but once its cycle ends it must stay
        // invisible.
        var once = Leaf("Once", false);
        Host.Frame();
        Assert.InRange(leaf.color.a, 0.01f, 0.2f);
        Host.Run(0.49f);   // 0.25 s fade-in, then a quarter of the walk: halfway from A to B
        Near(1f, leaf.color.a);
        Near(new Vector3(5, 0, 0), leaf.transform.position, 0.2f);
        Near(new Vector3(5, 0, 0), once.transform.position, 0.2f);
        // At a quarter of the walk, the linear rotation curve gives 90 x 0.25 = 22.5 degrees.
        Near(22.5f, leaf.transform.eulerAngles.z, 1f);
        // About 1.5 s in, the 1 s walk that began after the fade-in is done, so the leaf rests at
        // C at 90 degrees.
        Host.Run(1f);
        Near(new Vector3(10, 10, 0), leaf.transform.position);
        Near(90f, leaf.transform.eulerAngles.z);
        Host.Run(0.9f);
        Assert.InRange(leaf.color.a, 0.1f, 0.9f);
        // About 2.53 s in, the leaf has faded out and been put back at A with no rotation, ready
        // to fade in again.
        Host.Run(0.13f);
        Near(Vector3.zero, leaf.transform.position);
        Near(0f, leaf.transform.eulerAngles.z);
        Assert.InRange(leaf.color.a, 0f, 0.2f);
        Host.Run(0.5f);
        Assert.True(leaf.color.a > 0.9f);
        Assert.Equal(0f, once.color.a);
    }

    /// <summary>
    /// Turns at rotSpeed (90 degrees a second) and rises at yGrowSpeed (1 unit a second). With
    /// isTest set, it keeps cycling instead of hiding.
    /// </summary>
    SpriteCircle Circle(string name, bool isTest)
    {
        var circle = Make<SpriteCircle>(name);
        Make<SpriteRenderer>("Sprite", circle.transform);
        Set(circle, "spiral", Make<ParticleSystem>("Spiral", circle.transform));
        Set(Set(Set(circle, "isTest", isTest), "rotSpeed", 90f), "yGrowSpeed", 1f);
        return circle;
    }

    [Fact]
    public void SpriteCircleSpinsAndRisesThenHidesAfterOneCycleUntilReenabledWhileTestModeRepeats()
    {
        Make<Camera>("Main Camera").tag = "MainCamera";
        var circle = Circle("Circle", false);
        var test = Circle("Test", true);
        var placed = Circle("Placed", false);
        placed.transform.localPosition = new Vector3(3, 0, 0);
        var sprite = circle.GetComponentInChildren<SpriteRenderer>();
        Host.Run(0.5f);
        Near(new Vector3(0, 0.5f, 0), circle.transform.localPosition);
        // The rise is added to the object's own local position, so the circle placed at x = 3
        // keeps that x.
        Near(new Vector3(3, 0.5f, 0), placed.transform.localPosition);
        // 90 degrees a second for 0.5 s gives 45 degrees.
        Near(45f, circle.transform.localEulerAngles.y);
        Host.Run(0.35f);
        Assert.False(circle.GetComponentInChildren<ParticleSystem>().main.loop);
        Assert.True(test.GetComponentInChildren<ParticleSystem>().main.loop);
        // By 1.15 s the normal circle has hidden its sprite by making it fully clear, while the
        // test-mode circle stays white.
        Host.Run(0.3f);
        Same(Color.clear, sprite.color);
        Same(Color.white, test.GetComponentInChildren<SpriteRenderer>().color);
        var stopped = circle.transform.localPosition;
        float testY = test.transform.localPosition.y;
        Host.Run(0.2f);
        // Once hidden, the circle no longer moves, but the test-mode circle goes on rising.
        Near(stopped, circle.transform.localPosition, 0.0001f);
        Assert.True(test.transform.localPosition.y > testY);
        // Disabling and then enabling the circle must restore its white sprite and put it back at
        // the origin at once; it starts rising again on the next frame.
        circle.gameObject.SetActive(false);
        circle.gameObject.SetActive(true);
        Same(Color.white, sprite.color);
        Near(Vector3.zero, circle.transform.localPosition);
        Host.Frame();
        Assert.True(circle.transform.localPosition.y > 0);
    }

    [Fact]
    public void ParticleIconFollowsItsParticleOnTheHudAndGoesWithIt()
    {
        Make<Camera>("Main Camera").tag = "MainCamera";
        var game = Make<GameControll>("GameControll");
        game.dataBase = game.gameObject.AddComponent<DataBase>();
        game.cameraControll = game.gameObject.AddComponent<CameraControll>();
        game.cameraControll.gameHuds = Make<GameHuds>("Canvas");
        game.cameraControll.gameHuds.enabled = false;
        var prefabs = new GameObject("Prefabs");
        // The icon template sits under an inactive parent, so the only icon found in the HUD is
        // the spawned copy.
        prefabs.SetActive(false);
        var coin = new GameObject("Coin").AddComponent<ParticleExtraBehaviours>();
        coin.transform.position = new Vector3(100, 50, 0);
        coin.uiPrefab = Make<ParticleFollower>("Icon", prefabs.transform);
        coin.uiSprite = Resources.Load<Sprite>("coin");
        Host.Frame();

        var icon = game.cameraControll.gameHuds.GetComponentInChildren<ParticleFollower>();
        Assert.Same(coin.uiSprite, icon.GetComponent<Image>().sprite);
        Near(new Vector3(100, 50, 0), icon.transform.position);
        // The icon follows its particle each frame, not just once when it is spawned.
        coin.transform.position = new Vector3(30, 20, 0);
        Host.Frame();
        Near(new Vector3(30, 20, 0), icon.transform.position);
        // Re-enabling the particle must not spawn a second icon, hence the Assert.Single.
        coin.gameObject.SetActive(false);
        coin.gameObject.SetActive(true);
        Host.Frame();
        icon = Assert.Single(game.cameraControll.gameHuds.GetComponentsInChildren<ParticleFollower>());
        Object.Destroy(coin.gameObject);
        // The icon has to be gone once the particle is destroyed and 2/60 s have been run.
        Host.Run(2 / 60f);
        Assert.False(icon);
    }

    [Fact]
    public void ParticleTesterPutsTheChosenEffectInItsSlotWithTheIndexCapped()
    {
        var vfx = Make<VFXControll>("VFX");
        var tester = vfx.gameObject.AddComponent<ParticleTester>();
        var bombs = new[] { Point("Bomb0", 0, 0), Point("Bomb1", 0, 0) };
        // Only two bombs exist, so a bombIndex of 5 is capped to 1, the last entry.
        Set(Set(Set(Set(tester, "partToTest", ParticleToTest.BOMB), "bombParticles", bombs), "bombIndex", 5), "missileParticles", new[] { Point("Missile", 0, 0) });
        Host.Frame();
        Assert.Same(bombs[1], vfx.particleBomb);
        Assert.Equal(1, tester.ParticleIndex);
        tester.ParticleIndex = 0;
        Assert.Same(bombs[0], vfx.particleBomb);
        // An index of -1 also selects the last bomb.
        tester.ParticleIndex = -1;
        Assert.Same(bombs[1], vfx.particleBomb);
        // Switching to missiles fills both the arrow slot and the oil lamp slot from the missile
        // list and leaves the bomb slot as it was.
        tester.PartToTest = ParticleToTest.MISSILES;
        Assert.Equal("Missile", vfx.particleArrow.name);
        Assert.Equal("Missile", vfx.particleOilLamp.name);
        Assert.Same(bombs[1], vfx.particleBomb);
    }

    [Fact]
    public void ParticleTesterForAllFillsEverySlotFromItsOwnIndexAndForAnNpcFillsNone()
    {
        var vfx = Make<VFXControll>("VFX");
        var all = vfx.gameObject.AddComponent<ParticleTester>();
        var npcVfx = Make<VFXControll>("NPC");
        npcVfx.gameObject.AddComponent<NPC>();
        var npc = npcVfx.gameObject.AddComponent<ParticleTester>();
        // Reflection fills every private Transform[] field with two points named after that field
        // plus 0 or 1, so each slot's name shows which array and which index it came from.
        foreach (var tester in new[] { all, npc })
            foreach (var f in typeof(ParticleTester).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Transform[])))
                f.SetValue(tester, new[] { Point(f.Name + "0", 0, 0), Point(f.Name + "1", 0, 0) });
        // Indices that are not set stay at 0, which is why the missile and coin slots hold entry
        // 0.
        Set(Set(Set(Set(all, "partToTest", ParticleToTest.ALL), "bombIndex", 1), "boxDestIndex", 1), "tNTIndex", 1);
        // With only two entries, a voodieIndex of 7 is capped to 1. Testing the NPC script must
        // leave the VFX slots untouched.
        Set(Set(npc, "scriptToTest", ScriptToTest.NPC), "voodieIndex", 7);
        Host.Frame();
        Assert.Equal("bombParticles1", vfx.particleBomb.name);
        Assert.Equal("tNTDoubleParticles1", vfx.particleOpenBbomb.name);
        Assert.Equal("missileParticles0", vfx.particleArrow.name);
        Assert.Equal("coinParticles0", vfx.particleDestroyReward.name);
        // The six colour slots come from the six boxDestParticles colour arrays, each at
        // boxDestIndex 1, in this order.
        Assert.Equal(new[] { "Yellow1", "Red1", "Blue1", "Purple1", "Green1", "Orange1" },
            vfx.particleOnDestroyBlockByColor.Select(t => t.name.Replace("boxDestParticles", "")));
        Assert.Equal(1, npc.ParticleIndex);
        Assert.Null(npcVfx.particleBomb);
    }

    [Fact]
    public void HintPawsFadeInOneAfterAnotherEachWeakerThanTheLast()
    {
        var hint = Make<HintBehaviour>("Hint");
        var paws = Enumerable.Range(0, 3).Select(i => Make<SpriteRenderer>("Paw" + i, hint.transform)).ToArray();
        foreach (var paw in paws)
        {
            paw.color = Color.clear;
            // Each paw starts out clear, and its animator is off until that paw's turn comes.
            paw.gameObject.AddComponent<Animator>().enabled = false;
        }
        // Going by the expected values, paw i's peak alpha is alphaIntensity at i/3: paw 1 gets 1
        // - 0.5/3 ≈ 0.833 and paw 2 gets ≈ 0.667.
        Set(Set(hint, "alphaOverTime", Linear(0, 1)), "alphaIntensity", Linear(1, 0.5f));
        Set(Set(hint, "delayBetweenPawsRange", new Vector2(0.3f, 0.9f)), "pawDuration", 0.2f);
        Host.Run(0.4f);
        Near(0.5f, paws[0].color.a, 0.05f);   // paw 0 starts at 0.3 s and is halfway through its fade
        Assert.True(paws[0].GetComponent<Animator>().enabled);
        // At 0.7 s paw 0 has finished its 0.2 s fade, so it gets a Restart trigger and its
        // animator is turned off again.
        Host.Run(0.3f);
        Near(1f, paws[0].color.a);
        Assert.Equal(new[] { "Restart" }, paws[0].GetComponent<Animator>().triggers);
        Assert.False(paws[0].GetComponent<Animator>().enabled);
        Near(0f, paws[1].color.a);
        Host.Run(0.5f);
        Near(0.833f, paws[1].color.a);   // paw 1 waits 0.5 s more, a third of the way into the delay range
        Near(0f, paws[2].color.a);
        Host.Run(1f);
        Near(0.667f, paws[2].color.a);
    }

    [Fact]
    public void AdditiveLightsSetTheirOwnZoomAndSpeedAfterARandomDelay()
    {
        var shared = new Material(Shader.Find("AdditiveLights"));
        var lights = Enumerable.Range(0, 2).Select(i => Make<SpriteRenderer>("Light" + i)).ToArray();
        foreach (var light in lights)
        {
            light.sharedMaterial = shared;
            // The single-value limits make the random speed and zoom predictable, and maxDelay of
            // 1 means both are set by 1.1 s.
            Set(Set(Set(light.gameObject.AddComponent<AdditiveLightsEffectRandomizer>(), "speedLimits", new Vector2(2, 2)), "zoomAmountLimits", new Vector2(3, 3)), "maxDelay", 1f);
        }
        Host.Run(1.1f);
        foreach (var light in lights)
        {
            Assert.Equal(3f, light.material.GetFloat("AnimatedZoomUV_AnimatedZoomUV_Zoom_1"));
            Assert.Equal(2f, light.material.GetFloat("AnimatedZoomUV_AnimatedZoomUV_Speed_1"));
        }
        // Each renderer writes to its own material instance, so the shared material keeps its zero
        // zoom.
        Assert.Equal(0f, shared.GetFloat("AnimatedZoomUV_AnimatedZoomUV_Zoom_1"));
    }

    [Fact]
    public void ShieldPushesItsAnimatedValuesAndBlitsThroughItsMaterialUntilFinished()
    {
        var shield = Make<Camera>("Main Camera").gameObject.AddComponent<ShieldBehaviour>();
        shield.effectMaterial = new Material(Shader.Find("Shield"));
        var plain = Make<Camera>("UI Camera").gameObject.AddComponent<ImageEffectBehaviour>();
        Host.Frame();
        var animator = shield.GetComponent<Animator>();
        // Enabling the shield starts its animator with a single "play" trigger.
        Assert.Equal(new[] { "play" }, animator.triggers);
        Set(Set(shield, "brightness", 0.7f), "color", new Color(1, 0, 0, 0.5f));
        // The animated brightness and colour reach the material's _ColorVal and _Color on the
        // following frame.
        Host.Frame();
        Assert.Equal(0.7f, shield.effectMaterial.GetFloat("_ColorVal"));
        Same(new Color(1, 0, 0, 0.5f), shield.effectMaterial.GetColor("_Color"));
        RenderTexture src = new RenderTexture(8, 8, 0), dest = new RenderTexture(8, 8, 0);
        Host.Send(shield.gameObject, "OnRenderImage", src, dest);
        Host.Send(plain.gameObject, "OnRenderImage", src, dest);
        // The shield blits through its effect material, while the plain image effect blits with no
        // material.
        Assert.Equal(new[] { ((Texture)src, dest, shield.effectMaterial), (src, dest, null) }, Graphics.Blits);
        shield.FinishEffect();
        Host.Frame();
        // Finishing takes effect on the next frame: both the shield and its animator are turned
        // off and _ColorVal is zeroed, while the colour's alpha is still 0.5.
        Assert.False(shield.enabled || animator.enabled);
        Assert.Equal(0f, shield.effectMaterial.GetFloat("_ColorVal"));
        Assert.Equal(0.5f, shield.effectMaterial.GetColor("_Color").a);
        // Enabling the shield again must turn its animator back on and trigger "play" a second
        // time.
        shield.enabled = true;
        Assert.True(animator.enabled);
        Assert.Equal(new[] { "play", "play" }, animator.triggers);
        Host.Frame();
        Assert.Equal(0f, shield.effectMaterial.GetColor("_Color").a);
    }

    [Fact]
    public void OutlineColourAndWidthReachTheRendererKeepingItsOtherProperties()
    {
        var sprite = Make<SpriteRenderer>("Cat");
        var block = new MaterialPropertyBlock();
        block.SetFloat("_Glow", 3);
        // _Glow is set beforehand to show that the outline adds its own values to the renderer's
        // existing property block instead of replacing it.
        sprite.SetPropertyBlock(block);
        var outline = sprite.gameObject.AddComponent<SetOutlineColor>();
        outline.Color = new Color(0, 1, 0);
        outline.outline = 0.02f;
        Host.Frame();
        sprite.GetPropertyBlock(block);
        Same(new Color(0, 1, 0), block.GetColor("_ScriptColor"));
        Assert.Equal(0.02f, block.GetFloat("_Float0"));
        Assert.Equal(3f, block.GetFloat("_Glow"));
    }

    [Fact]
    public void CfxAutoRotateTurnsPerSecondAndAnEffectWithoutChildrenDestroysItself()
    {
        var spinner = Make<CFX_AutoRotate>("Spinner");
        // The rotation is given in degrees per second, so 0.5 s of 90 degrees a second gives 45.
        spinner.rotation = new Vector3(0, 90, 0);
        var group = Make<CFX_AutodestructWhenNoChildren>("Group");
        var child = Make<ParticleSystem>("Sparks", group.transform);
        Host.Run(0.5f);
        Near(45f, spinner.transform.localEulerAngles.y);
        Assert.True(group);
        // Object.Destroy only takes effect at the end of the frame, so on the next frame the group
        // still sees its child. It must be gone one frame later.
        Object.Destroy(child.gameObject);
        Host.Frame();
        Assert.True(group);
        Host.Frame();
        Assert.False(group);
    }

    [Fact]
    public void CameraDepthSortLayerPathGizmosParticleColourAndMaterialPropertyAreSet()
    {
        var depth = Make<EnableCameraDepthInForward>("Main Camera");
        var kept = Make<EnableCameraDepthInForward>("Depth Camera");
        // A camera that already uses DepthNormals must keep it; only the other camera is switched
        // to Depth.
        kept.GetComponent<Camera>().depthTextureMode = DepthTextureMode.DepthNormals;
        var front = Make<ParticleSystem>("Front");
        front.gameObject.AddComponent<ParticleSortLayerScript>();
        var path = Make<PathEditor>("Path");
        path.rayColor = new Color(1, 0, 0);
        Point("A", 0, 0, path.transform);
        Point("B", 3, 0, path.transform);
        Point("C", 3, 4, path.transform);
        var tinted = Make<ParticleSystem>("Tinted");
        tinted.gameObject.AddComponent<ParticleColorChanger>().particleColor = new Color(1, 0, 1);
        var asleep = new GameObject("Asleep");
        asleep.SetActive(false);
        var drops = Make<ParticleSystemRenderer>("Drops", asleep.transform);
        Host.Frame();

        Assert.Equal(DepthTextureMode.Depth, depth.GetComponent<Camera>().depthTextureMode);
        Assert.Equal(DepthTextureMode.DepthNormals, kept.GetComponent<Camera>().depthTextureMode);
        Assert.Equal("Foreground", front.GetComponent<Renderer>().sortingLayerName);
        Same(new Color(1, 0, 1), tinted.main.startColor.color);
        // The copy has its own particle system, and changing the copy's colour must reach that
        // system on the next frame.
        var copy = Object.Instantiate(tinted.GetComponent<ParticleColorChanger>(), null, false);
        copy.particleColor = new Color(0, 0, 1);
        Host.Frame();
        Same(new Color(0, 0, 1), copy.GetComponent<ParticleSystem>().main.startColor.color);
        Host.Send(path.gameObject, "OnDrawGizmos");
        // Each segment (A to B, then B to C) draws a line followed by a wire sphere at its end
        // point. Lines are recorded with radius 0 and spheres with radius 0.3.
        Assert.Equal(new[] { "line", "wiresphere", "line", "wiresphere" }, Gizmos.Drawn.Select(d => d.shape));
        Assert.Equal((new Vector3(3, 0, 0), new Vector3(3, 4, 0), 0f), (Gizmos.Drawn[2].from, Gizmos.Drawn[2].to, Gizmos.Drawn[2].radius));
        Assert.Equal((new Vector3(3, 4, 0), 0.3f), (Gizmos.Drawn[3].from, Gizmos.Drawn[3].radius));
        Assert.All(Gizmos.Drawn, d => Same(new Color(1, 0, 0), d.color));
        // The Drops object is still inactive, so its changer's Awake has not run yet, and the
        // colour must still reach the tint.
        Changer(drops).NewColor = new Color(0, 1, 1);   // before its Awake, as another object's Awake may do
        Same(new Color(0, 1, 1), drops.material.GetColor("_TintColor"));
    }
}
