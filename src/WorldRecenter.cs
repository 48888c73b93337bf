using UnityEngine;

//Recenters the scene to avoid floating point imprecision, helping eliminate jitter in large levels.
//NOTE: This script is not very maintainable or compatible with other system. Please use alternate solutions if possible.
public class WorldRecenter : MonoBehaviour {
    //Re-center objects if player moves further than this distance from scene origin (prevents floating point imprecision and
    //model jitter in large scenes, but currently incompatible with navmesh and static objects).
    [Tooltip("Re-center objects if player moves further than this distance from scene origin (prevents floating point imprecision and model jitter in large scenes, but currently incompatible with navmesh and static objects).")]
    public float threshold = 700.0f;
    //Refresh terrain to update tree colliders (can cause momentary hiccup on large terrains).
    [Tooltip("Refresh terrain to update tree colliders (can cause momentary hiccup on large terrains).")]
    public bool refreshTerrain = true;

    /// <summary>
    /// Holds the result of the latest FindObjectsOfType call; it is reused for transforms and then
    /// for particle emitters.
    /// </summary>
    private Object[] objects;
    [HideInInspector]
    public float worldRecenterTime = 0;

    void LateUpdate() {
        Vector3 playerPos = gameObject.transform.position;
        // Vertical position is ignored, so only horizontal distance triggers a shift and height is
        // never moved.
        playerPos.y = 0;

        // With the default threshold of 700, a player at (500, 80, 500) has a flat distance of
        // about 707, so everything shifts by (-500, 0, -500).
        if (playerPos.magnitude > threshold) {
            worldRecenterTime = Time.time;
            if (worldRecenterTime + 0.2f * Time.timeScale > Time.time) {
                objects = FindObjectsOfType(typeof(Transform));
                foreach (Transform t in objects) {
                    // Only root transforms are moved; children follow their parents, and moving
                    // them as well would shift them twice.
                    if (t.parent == null) {
                        if (t.gameObject.layer != 14) {
                            t.position -= playerPos;
                        }
                    }
                }

                objects = FindObjectsOfType(typeof(ParticleEmitter));
                foreach (ParticleEmitter p in objects) {
                    // The particle array is edited as a copy, so it must be assigned back for the
                    // change to take effect.
                    Particle[] particles = p.particles;
                    for (int i = 0; i < particles.Length; i++) {
                        particles[i].position -= playerPos;
                    }
                    p.particles = particles;
                }

                if (refreshTerrain && Terrain.activeTerrain) {
                    TerrainData d = Terrain.activeTerrain.terrainData;
                    // Reading and writing back an empty height region refreshes the terrain, so
                    // tree colliders follow the shift.
                    float[,] h = d.GetHeights(0, 0, 0, 0);
                    d.SetHeights(0, 0, h);
                }
            }
        }
    }
}
