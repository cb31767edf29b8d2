// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): only what the game's scripts and the example call, run by Engine's frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Destroys at once: a GameObject with its children and components, or one component.</summary>
        public static void Destroy(Object obj)
        {
            // Unity only marks the object here and destroys it after the current frame's updates;
            // this stub removes it at once.
            if (obj == null) return;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) Destroy(go.transform.GetChild(i).gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null, true);
                Engine.objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Unity refuses to destroy a Transform and reports an error; here a Transform is
                // removed from the list like any other component.
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>A new object at the root of the open scene; a RectTransform among the types replaces its Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes. Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.Created(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Components of active objects, this one first, then its children depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Collect(found);
        }

        /// <summary>The first active object of that name in the loaded scenes.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag here. In Unity, changing enabled on a MonoBehaviour also calls its
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        /// <summary>
        /// This writes to the console, where Unity's print sends the message to Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }
}
