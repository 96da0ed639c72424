// Stand-in for the Unity engine's core (UnityEngine), which these machines lack: a plain
// replacement written from the calls that the game's scripts and the start make, with no drawing,
// physics or editor. The live objects sit in one global list; SceneManager (Modules.cs) builds
// scenes and runs frames over it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object converts to false, as a missing one does.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Finds components on inactive objects and disabled behaviours too, unlike Unity, which
        /// leaves out objects whose GameObject is inactive.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// A component passed here throws an invalid cast, unlike Unity, which keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Removes a GameObject with its children at once, calling OnDisable where OnEnable ran.
        /// </summary>
        public static void Destroy(Object target)
        {
            // Removal happens at once, unlike Unity, which delays it until after the current
            // Update loop. A destroyed component is only flagged here: it stays on its GameObject
            // and gets no OnDisable.
            if (target is GameObject gameObject)
            {
                gameObject.Disable();
                foreach (var below in gameObject.Below())
                {
                    GameObject.all.Remove(below);
                    below.destroyed = true;
                    below.components.ForEach(c => c.destroyed = true);
                }
                gameObject.transform.parent = null;
            }
            target.destroyed = true;
        }

        /// <summary>
        /// Copies the object with its children and components under parent, then wakes the copy.
        /// A copied field that referred inside the original refers to the copy's own part.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, copies);
            // The rotation argument is ignored here, unlike Unity, which applies it.
            copy.transform.position = position;
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object part && copies.ContainsKey(part) ? copies[part] : value);
                    }
                }
            }
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            if (original.transform is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in original.transform.children.ToList())
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            all.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (value) Wake(); else Disable();
        }

        /// <summary>
        /// A RectTransform replaces the Transform: it is added before the object gets a parent.
        /// </summary>
        internal Component Add(Component component)
        {
            component.gameObject = this;
            if (component is Transform replacement)
            {
                components.Remove(transform);
                transform = replacement;
            }
            components.Add(component);
            return component;
        }

        /// <summary>
        /// This object and everything below it.
        /// </summary>
        internal IEnumerable<GameObject> Below() => transform.children.SelectMany(c => c.gameObject.Below()).Prepend(this);

        /// <summary>
        /// Awake the first time, then OnEnable, for the behaviours of every active object from here down.
        /// </summary>
        internal void Wake()
        {
            var behaviours = Below().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());
            foreach (var behaviour in behaviours.ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
                if (!behaviour.enabled)
                {
                    behaviour.enabled = true;
                    behaviour.Send("OnEnable");
                }
            }
        }

        internal void Disable()
        {
            foreach (var behaviour in transform.GetComponentsInChildren<MonoBehaviour>().Where(b => b.enabled))
            {
                behaviour.enabled = false;
                behaviour.Send("OnDisable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Includes components under inactive children, unlike Unity's default, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => gameObject.Below().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    /// <summary>
    /// The engine calls its messages (Awake, OnEnable, Start, Update, OnDisable) by name, public or private.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, enabled, started;

        internal void Send(string message)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// deltaTime is the frame's step times timeScale; timeSinceLevelLoad sums it since the last LoadScene.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises the quitting event and does not end the process, unlike a Unity player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The stand-in's speaker prints each sound.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : PropertyAttribute
    {
    }

    public class TextAreaAttribute : PropertyAttribute
    {
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
