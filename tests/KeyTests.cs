/*
 * Presses single keys on a running host and checks what changes. g toggles a rainy sky and a snow
 * particle system tied to the player. k cycles the suits of the model imported through the menu,
 * and before that import it changes nothing.
 */
using UnityEngine;
using Xunit;

public class KeyTests
{
    [Fact]
    public void K1_SnowTogglesTheRainySkyAndTheParticles()
    {
        Host host = new Host();
        // The test's own material is set as the sky first, so the second g can be checked to
        // restore that exact object.
        Material sky = new Material((Shader)null);
        RenderSettings.skybox = sky;
        host.Do("2", "g");
        YandereScript yan = host.Mod.Yan;
        Assert.Same(yan.SlenderSkybox, RenderSettings.skybox);
        ParticleSystem snow = Object.FindObjectOfType<ParticleSystem>();
        Assert.Equal("particles(Clone)", snow.name);
        // The particle object sits two levels below the player in the hierarchy and 10 units above
        // it.
        Assert.Same(yan.transform, snow.transform.parent.parent);
        Assert.Equal(10f, snow.transform.position.y - yan.transform.position.y, 3);
        host.Do("g", "1");
        Assert.Same(sky, RenderSettings.skybox);
        Assert.Null(Object.FindObjectOfType<ParticleSystem>());
    }

    [Fact]
    public void K2_KCyclesTheImportedModelsSuits()
    {
        Host host = new Host();
        host.Menu(4, 4);
        YandereScript yan = host.Mod.Yan;
        Assert.False(yan.Kun.activeSelf);
        Assert.Same(yan.Head, host.Mod._oc1_suits[0].transform.parent.parent);
        host.Do("k");
        // Each k moves activation to the next of the three suits and wraps from the last back to
        // the first: 0 goes to 1, then to 2, then back to 0.
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(host.Mod._oc1_suits, s => s.activeSelf));
        host.Do("k", "k");
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(host.Mod._oc1_suits, s => s.activeSelf));
    }

    [Fact]
    public void K2_KBeforeTheImportChangesNothing()
    {
        Host host = new Host();
        host.Do("2", "k", "x");
        Assert.True(host.Mod.PoseMode);
    }
}
