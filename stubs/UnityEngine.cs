// A plain stand-in for the Unity engine, which no registry serves: it renders, animates and plays
// nothing, but holds the scene's objects, sends the scripts' messages and runs frames and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal bool destroyed;
        internal bool kept;
        public string name;

        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        public static Object[] FindObjectsOfType(Type type) => scene.Where(go => go.active).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();

        public static void Destroy(Object obj)
        {
            // Acts at once and leaves children in the scene, unlike Unity, which destroys at the
            // end of the frame, children included.
            obj.destroyed = true;
            scene.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target) => target.kept = true;

        public static GameObject Instantiate(GameObject original)
        {
            // Copies neither children nor transform values and clones components shallowly, unlike
            // Unity, which copies the whole hierarchy at the original's position.
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            foreach (Component component in original.components.Skip(1))
                clone.Attach((Component)component.MemberwiseClone());
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                script.awoken = false;
                script.routines = new List<IEnumerator>();
                if (active)
                    script.Enable();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            // Only this object's scripts get OnEnable or OnDisable, unlike Unity, where children
            // follow their parent.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                    script.Enable();
                else
                    script.Disable();
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(go => go.active && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.components.OfType<T>().Concat(transform.children.Where(child => includeInactive || child.gameObject.active)
                .SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent;
        /// <summary>
        /// A plain field: moving a parent does not move its children, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal List<IEnumerator> routines;

        void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled)
                Send("OnEnable");
        }

        internal void Disable()
        {
            routines.Clear();
            if (enabled)
                Send("OnDisable");
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine);
        }

        public void StopCoroutine(IEnumerator routine) => routines.Remove(routine);

        // Unity's player loop: Update on each enabled script of each active object, then coroutines.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = scene.Where(go => go.active).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(script => script.enabled))
                script.Send("Update");
            foreach (MonoBehaviour script in scripts)
            {
                foreach (IEnumerator routine in script.routines.ToList())
                {
                    WaitForSeconds wait = routine.Current as WaitForSeconds;
                    // Counts down the yielded WaitForSeconds itself, so yielding one instance
                    // twice waits only once, unlike Unity.
                    if (wait != null && (wait.seconds -= deltaTime) > 0)
                        continue;
                    if (!routine.MoveNext())
                        script.routines.Remove(routine);
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        // Stands for the animator controller asset's state machine behaviours.
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<int> triggers = new List<int>();

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            return behaviours.OfType<T>().FirstOrDefault();
        }

        public void SetTrigger(int id) => triggers.Add(id);

        /// <summary>
        /// string.GetHashCode varies between .NET Core processes, unlike Unity's fixed hash, so ids
        /// match only within one run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
    }

    public class StateMachineBehaviour : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color black = new Color { a = 1 };
        public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Drops every object that DontDestroyOnLoad did not keep.
        public static void LoadScene(string sceneName)
        {
            // Ignores the scene name and loads nothing; objects go at once, not in a later frame
            // as in Unity.
            foreach (GameObject go in Object.scene.Where(go => !go.kept).ToList())
                Object.Destroy(go);
        }
    }
}
