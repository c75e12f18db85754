/*
 * Checks two self-timed components by driving the scene host's clock. One is a button lock that
 * must lift after three seconds; the other is an effect that destroys its own object once its
 * particles end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EngineTests : SceneTest
{
    [Fact]
    public void BtntimeLocksTheButtonForThreeSeconds()
    {
        var btn = Make<Button>("Play");
        btn.gameObject.AddComponent<Btntime>();
        // One frame first, so the component's start-up code has run before the click.
        Host.Frame();
        btn.onClick.Invoke();
        Assert.False(btn.interactable);
        Host.Run(2.9f);
        Assert.False(btn.interactable);
        Host.Run(0.2f);
        Assert.True(btn.interactable);
    }

    [Fact]
    public void AutoDestructShurikenDestroysItsObjectOnceTheParticlesDie()
    {
        var fx = Make<CFX_AutoDestructShuriken>("Explosion");
        var ps = fx.GetComponent<ParticleSystem>();
        var main = ps.main;
        main.duration = 1f;
        main.loop = false;
        main.startLifetime = 1f;
        ps.Play();
        Host.Run(0.6f);
        Assert.True(fx.gameObject);
        Host.Run(2f);
        Assert.False(fx.gameObject);
    }
}
