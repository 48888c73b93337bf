// Stands in for the Unity engine: the scene objects, components and coroutines that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Only a GameObject can be copied here, without its children and with no parent, and its
        /// components are shallow copies; Unity copies the whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            // The first component is the Transform: the copy has its own at the origin.
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.awoken = clone.started = false;
                copy.Add(clone);
            }
            return copy as T;
        }

        /// <summary>
        /// Takes effect at once and marks only this object and its own components, whereas Unity
        /// destroys at the end of the frame and takes the children along.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy
        {
            get { return this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>Throws on a destroyed object, as Unity's MissingReferenceException does.</summary>
        public T GetComponent<T>()
        {
            return this ? components.OfType<T>().FirstOrDefault() : throw new NullReferenceException(name + " has been destroyed");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Host.routines.RemoveAll(r => r.owner == this && r.routine.GetType().Name.StartsWith("<" + methodName + ">"));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;

        /// <summary>
        /// Adds only the parent's position and ignores its rotation, unlike Unity, which applies
        /// the parent's full transform.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Turns the transform's forward axis (z) toward target: yaw about y, then pitch about x.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = MathF.Atan2(d.x, d.z) / 2;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / 2;
            localRotation = new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
        }
    }
}
