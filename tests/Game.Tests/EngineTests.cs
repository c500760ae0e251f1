/*
 * Checks two engine behaviours using PlayerLoop alone. An explosion object plays its sound and
 * animation and then removes itself. GameObject.Find makes a named object only once, while a level
 * load, applied on the next frame, empties the scene.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void AnExplosionPlaysOutAndDestroysItself()
    {
        PlayerLoop.Reset();
        var explosion = new GameObject("enemyShipExplosion");
        explosion.AddComponent<enemyShipExplosion>();
        PlayerLoop.RunFrame();
        Assert.True(explosion.GetComponent<AudioSource>().isPlaying);
        Assert.StartsWith("Explosion_", StateOf(explosion));
        // A destroyed object compares equal to null, which ends the loop early; the 600 frames
        // bound the wait.
        for (int i = 0; i < 600 && explosion != null; i++) { PlayerLoop.RunFrame(); }
        Assert.True(explosion == null);
    }

    static string StateOf(GameObject o)
    {
        for (int i = 0; i < 4; i++)
        {
            if (o.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Explosion_" + i)) { return "Explosion_" + i; }
        }
        return "";
    }

    [Fact]
    public void SceneLookupCreatesEachNamedObjectOnceAndLevelLoadClearsTheScene()
    {
        PlayerLoop.Reset();
        GameObject panel = GameObject.Find("SomePanel");
        panel.SetActive(false);
        Assert.Same(panel, GameObject.Find("SomePanel"));
        // The load is applied on the next frame, so the level still reads 0 until RunFrame.
        Application.LoadLevel(4);
        Assert.Equal(0, Application.loadedLevel);
        PlayerLoop.RunFrame();
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(panel == null);
        PlayerLoop.Reset();
    }
}
