// Stands in for the Unity engine's player loop: the host side that the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal record Routine(MonoBehaviour owner, IEnumerator routine, float due, int frame);

        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        /// <summary>Runs the frame loop for the given seconds at a fixed step of 1/60 s.</summary>
        public static void Play(float seconds)
        {
            for (int n = (int)MathF.Round(seconds * 60); n > 0; n--)
            {
                frame++;
                // deltaTime is a fixed 1/60 s times timeScale, unlike Unity, where it follows the
                // real frame time; with timeScale 0 no time passes at all.
                Time.deltaTime = Time.timeScale / 60;
                Time.time += Time.deltaTime;
                List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
                // Awake waits for the next Play frame, unlike Unity, which calls it as soon as the
                // component is added to an active object.
                foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && Active(b)))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled && Active(b)))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                behaviours.ForEach(b => Call(b, "Update"));
                foreach (Routine r in routines.ToList())
                {
                    if (r.frame < frame && r.due <= Time.time && routines.Remove(r) && Active(r.owner))
                    {
                        Step(r.owner, r.routine);
                    }
                }
                behaviours.ForEach(b => Call(b, "LateUpdate"));
            }
        }

        /// <summary>Destroys every object, as loading a scene does, and forgets the scene asked for.</summary>
        public static void Unload()
        {
            components.ForEach(c => Object.Destroy(c.gameObject));
            components.Clear();
            routines.Clear();
            Application.requestedLevel = null;
        }

        static bool Active(MonoBehaviour b)
        {
            return b && b.gameObject.activeInHierarchy;
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null && (method == "Awake" || b.started && b.enabled) && Active(b))
            {
                try
                {
                    m.Invoke(b, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                    routines.Add(new Routine(owner, routine, Time.time + wait, frame));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
