// Stands in for the Unity engine: the built-in components and assets that src/ calls. There is no
// renderer, audio device or terrain engine: each keeps its state, and sound goes to the log.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("PlayOneShot " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            // Triggers stay set forever in this stub, unlike Unity, which clears a trigger once a
            // transition consumes it.
            triggers.Add(name);
        }

        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }
    }

    public struct Particle
    {
        public Vector3 position;
    }

    public class ParticleEmitter : Component
    {
        public Particle[] particles = new Particle[0];
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData = new TerrainData();

        public static Terrain activeTerrain
        {
            get { return FindObjectOfType<Terrain>(); }
        }
    }

    /// <summary>A flat terrain: its heights are all zero.</summary>
    public class TerrainData : Object
    {
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            // Ignores xBase and yBase and returns zeros, unlike Unity, which returns the terrain's
            // stored heights.
            return new float[height, width];
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            Debug.Log("Terrain refreshed");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
}
