// Stand-in for the UnityEngine API: the engine is a host that these machines lack and it is not
// rebuilt. Only the members that the game's scripts and the example call are here; where the engine
// would reach a device (speaker, browser, the Android activity, the screen fade) it prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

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
        /// <summary>
        /// Runs the routine through at once: the stand-in has no clock for WaitForSeconds to wait on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        private List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Forgets every object made so far, so that a new scene can be built.
        /// </summary>
        public static void ClearScene()
        {
            scene.Clear();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Active objects only, by exact name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// position is a world position; parent is kept for the hierarchy alone.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float sqrMagnitude { get { return x * x + y * y; } }

        public static Vector2 operator /(Vector2 v, float d)
        {
            return new Vector2(v.x / d, v.y / d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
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

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        public override bool OverlapPoint(Vector2 point)
        {
            return Math.Abs(point.x - transform.position.x) <= size.x / 2f && Math.Abs(point.y - transform.position.y) <= size.y / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override bool OverlapPoint(Vector2 point)
        {
            return new Vector2(point.x - transform.position.x, point.y - transform.position.y).sqrMagnitude <= radius * radius;
        }
    }

    public class Collision2D
    {
        public Transform transform;
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The scripts only cast with a zero direction, a point test: the first enabled collider of
        /// an active object that holds the point, else a hit whose transform is null.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject o in GameObject.scene.Where(g => g.activeInHierarchy))
            {
                Collider2D coll = o.GetComponent<Collider2D>();
                if (coll != null && coll.enabled && coll.OverlapPoint(origin))
                {
                    return new RaycastHit2D { transform = o.transform };
                }
            }
            return new RaycastHit2D();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            ignored.Remove((a, b));
            ignored.Remove((b, a));
            if (ignore)
            {
                ignored.Add((a, b));
            }
        }

        public static bool GetIgnoreCollision(Collider2D a, Collider2D b)
        {
            return ignored.Contains((a, b)) || ignored.Contains((b, a));
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main;

        public Camera()
        {
            main = this;
        }

        /// <summary>
        /// One screen pixel is one world unit, counted from the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3(p.x + transform.position.x, p.y + transform.position.y, 0f);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>
    /// Set by the example for each frame.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch GetTouch(int i)
        {
            return touches[i];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    /// <summary>
    /// The example's frame and physics step lengths.
    /// </summary>
    public static class Time
    {
        public static float deltaTime = 0.05f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public T GetStatic<T>(string field) where T : AndroidJavaObject, new()
        {
            return new T();
        }

        public T Call<T>(string method, params object[] args)
        {
            Console.WriteLine("android " + method + " " + string.Join(" ", args));
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("music " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public void Play(int state)
        {
            Console.WriteLine("fade " + name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }
}
