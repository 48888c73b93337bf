/*
 * Builds a small scene around a WorldRecenter player and runs one host frame at a time. It checks
 * that the player, root objects with their children, and particles shift back by the player's x
 * and z offset, while the layer-14 object stays put and the terrain logs a refresh.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldRecenterTests
{
    [Fact]
    public void WorldRecenterShiftsRootsAndParticlesPastTheThreshold()
    {
        Time.timeScale = 1;
        Host.Unload();
        GameObject player = new GameObject("Player");
        player.AddComponent<WorldRecenter>();
        GameObject root = new GameObject("Root");
        GameObject child = new GameObject("Child");
        child.transform.parent = root.transform;
        GameObject kept = new GameObject("Layer14");
        kept.layer = 14;
        ParticleEmitter emitter = new GameObject("Emitter").AddComponent<ParticleEmitter>();
        new GameObject("Terrain").AddComponent<Terrain>();
        player.transform.position = new Vector3(500, 80, 500);
        root.transform.position = new Vector3(510, 5, 490);
        child.transform.localPosition = new Vector3(1, 2, 3);
        kept.transform.position = new Vector3(600, 0, 600);
        emitter.particles = new Particle[] { new Particle { position = new Vector3(520, 7, 500) } };
        // Console output is captured so that the terrain refresh message can be checked.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);

        Host.Play(1 / 60f);

        // The offset is (500, 0, 500), so the player's y of 80 survives. The root moves from (510,
        // 5, 490) to (10, 5, -10).
        Assert.Equal(new Vector3(0, 80, 0), player.transform.position);
        Assert.Equal(new Vector3(10, 5, -10), root.transform.position);
        // The child follows its root and keeps its local (1, 2, 3).
        Assert.Equal(new Vector3(11, 7, -7), child.transform.position);
        Assert.Equal(new Vector3(600, 0, 600), kept.transform.position);
        Assert.Equal(new Vector3(20, 7, 0), emitter.particles[0].position);
        Assert.Contains("Terrain refreshed", log.ToString());

        // Below the threshold nothing moves, and past it nothing moves while time is frozen.
        player.transform.position = new Vector3(600, 0, 0);
        // A player at (600, 0, 0) is not moved, so that distance is still within the threshold.
        Host.Play(1 / 60f);
        Assert.Equal(new Vector3(600, 0, 0), player.transform.position);
        Time.timeScale = 0;
        player.transform.position = new Vector3(800, 0, 0);
        Host.Play(1 / 60f);
        Time.timeScale = 1;
        Assert.Equal(new Vector3(800, 0, 0), player.transform.position);
    }
}
