// Stand-in for the Unity engine, not Unity itself: objects, components and the frame loop that the
// game's scripts need. No rendering; collisions are circle overlaps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {}

namespace UnityEngine {
  public class SerializeField : Attribute {}

  public class Object {
    public string name;

    // As in Unity, an object of a scene that is gone equals null.
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();
    static bool Gone(Object o) => o is null || (o is Component c ? c.gameObject : o as GameObject)?.gone == true;

    public static void Destroy(Object obj, float t = 0f) {
      GameObject g = (GameObject)obj;
      g.dieAt = Math.Min(g.dieAt, Time.time + t);
    }

    // Copies a template with its components and their field values; Awake runs at once.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      GameObject o = (GameObject)original, g = new GameObject(o.name + "(Clone)") { tag = o.tag };
      g.transform.localScale = o.transform.localScale;
      g.transform.position = position;
      g.transform.rotation = rotation;
      foreach (Component c in o.parts.Where(c => !(c is Transform))) {
        Component k = (Component)c.MemberwiseClone();
        k.gameObject = g;
        g.parts.Add(k);
      }
      foreach (Component c in g.parts) Engine.Call(c, "Awake");
      return g;
    }

    public static T FindObjectOfType<T>() where T : Object {
      return Engine.Components.OfType<T>().FirstOrDefault();
    }
  }

  public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
    public T GetComponent<T>() => gameObject.GetComponent<T>();
  }

  public class MonoBehaviour : Component {}

  public class GameObject : Object {
    internal List<Component> parts = new List<Component>();
    internal float dieAt = float.MaxValue;
    internal bool gone;
    public Transform transform;
    public string tag = "Untagged";
    public GameObject gameObject => this;

    public GameObject(string name) {
      this.name = name;
      parts.Add(transform = new Transform { gameObject = this });
      Engine.objects.Add(this);
    }

    public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
      T c = new T { gameObject = this };
      parts.Add(c);
      return c;
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag).ToArray();
  }

  public class Transform : Component {
    Transform up;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition, localScale = Vector3.one;
    public Quaternion rotation;
    public int childCount => children.Count;

    public Vector3 position {
      get => (up is null ? Vector3.zero : up.position) + localPosition;
      set => localPosition = value - (up is null ? Vector3.zero : up.position);
    }

    // Keeps the world position, as Unity does.
    public Transform parent {
      get => up;
      set {
        Vector3 world = position;
        up?.children.Remove(this);
        up = value;
        up?.children.Add(this);
        position = world;
      }
    }
  }

  // The engine's own part, which Unity keeps out of sight: the scene, its frames, and the scene
  // file's setting of serialized fields.
  public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();
    static HashSet<(Component, string)> called = new HashSet<(Component, string)>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public static int Count => objects.Count;
    // Every component of the live objects, read afresh at each use.
    internal static IEnumerable<Component> Components => objects.SelectMany(g => g.parts);

    public static void NewScene() {
      objects.ForEach(g => g.gone = true);
      objects.Clear();
      called.Clear();
      touching.Clear();
      Time.time = 0f;
    }

    // Takes an object out of the scene, so it serves only as a template (prefab).
    public static GameObject Prefab(GameObject g) {
      objects.Remove(g);
      return g;
    }

    public static T Set<T>(this T obj, string field, object value) {
      obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(obj, value);
      return obj;
    }

    // Calls a script's message the way Unity does, Awake and Start once only.
    internal static void Call(Component c, string message, params object[] args) {
      if (c is MonoBehaviour && (message != "Awake" && message != "Start" || called.Add((c, message)))) {
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
      }
    }

    public static void Frame(float deltaTime) {
      Time.deltaTime = deltaTime;
      Time.time += deltaTime;
      foreach (string message in new[] { "Awake", "Start", "Update" }) {
        foreach (Component c in Components.ToList()) Call(c, message);
      }
      List<Collider2D> colliders = Components.OfType<Collider2D>().ToList();
      HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
      foreach (Collider2D a in colliders) {
        foreach (Collider2D b in colliders) {
          if (a != b && ((Vector2)(a.transform.position - b.transform.position)).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b))) {
            foreach (Component c in a.gameObject.parts) Call(c, "OnTriggerEnter2D", b);
          }
        }
      }
      touching = now;
      foreach (GameObject g in objects.Where(g => g.dieAt <= Time.time).ToList()) Remove(g);
    }

    static void Remove(GameObject g) {
      objects.Remove(g);
      g.gone = true;
      foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
      g.transform.parent = null;
    }
  }
}
