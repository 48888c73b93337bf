// Stands in for the Unity engine: its value types, time, log, saved settings and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Equality here is exact, field by field, unlike Unity's Vector3 ==, which allows a small
    /// tolerance.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }
    }

    public record struct Quaternion(float x, float y, float z, float w);

    public record struct Rect(float x, float y, float width, float height);

    public record struct Color(float r, float g, float b, float a)
    {
        public static readonly Color black = new Color(0, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public static float Round(float f)
        {
            return MathF.Round(f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields that Host and the tests write; in Unity, time and deltaTime are read-only.
        /// </summary>
        public static float time, deltaTime, timeScale = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.GetValueOrDefault(key) is int v ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.GetValueOrDefault(key) is float v ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    /// <summary>No scene files exist here: LoadLevel records the scene asked for.</summary>
    public static class Application
    {
        public static string requestedLevel;

        public static void LoadLevel(string name)
        {
            requestedLevel = name;
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
