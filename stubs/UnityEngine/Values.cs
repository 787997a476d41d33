// Stand-in for the Unity engine, not Unity itself: its value types, clock, random numbers, log and
// the components that the game's scripts read. Sprites and clips are named blank placeholders;
// sound is only named on the console.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0f, 0f);
    public static Vector2 one => new Vector2(1f, 1f);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
  }

  public struct Quaternion {
    public static Quaternion identity => new Quaternion();
  }

  public static class Time {
    public static float deltaTime, time;
  }

  public static class Random {
    static System.Random source = new System.Random();
    public static void InitState(int seed) { source = new System.Random(seed); }
    // From 0 to 1, both ends possible.
    public static float value => source.Next(0x1000001) / (float)0x1000000;
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public class Sprite : Object {}

  public class AudioClip : Object {}

  public class SpriteRenderer : Component {
    public Sprite sprite;
  }

  public class Collider2D : Component {
    public float radius = 0.5f;
  }

  public class Rigidbody2D : Component {
    public Vector2 velocity;
  }

  // The sound device: names the clip on the console.
  public class AudioSource : Component {
    public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
  }
}
