// The start: does the host's part that Unity would. It builds the game's scene in code (sprites and
// clips are named blank placeholders), plays frames and takes typed commands.
using System;
using UnityEngine;

public static class Program {
  /// <summary>
  /// Wait turns seconds into whole frames at this step: one second is 30 frames, and 0.9 seconds is
  /// 27.
  /// </summary>
  public const float FrameTime = 1f / 30f;
  /// <summary>
  /// Rest spots for bows 1 and 2, indexed by player minus one, far enough away that an idle bow
  /// overlaps no collider on the field.
  /// </summary>
  static readonly Vector3[] bowRest = { new Vector3(-20f, -20f), new Vector3(20f, -20f) };

  // Builds the scene as Unity would load it from the scene file.
  public static void BuildScene() {
    // Marks the previous scene's objects gone so old references compare equal to null, forgets
    // which Awake and Start calls were made, and resets Time.time to 0; it must come first because
    // each new GameObject joins the live list as it is built.
    Engine.NewScene();
    new GameObject("GameManager").AddComponent<GameManager>();
    new GameObject("Bar Meter").AddComponent<BarMeter>();
    // Set finds the field by its exact name among public and non-public instance fields and
    // returns the component, so calls chain.
    new GameObject("Timer").AddComponent<Timer>().Set("timeLimit", 60f);
    GameObject seManager = new GameObject("SeManager");
    seManager.AddComponent<AudioSource>();
    // The AudioSource sits on the same object because PlayHitSound gets it with GetComponent.
    seManager.AddComponent<SeManager>().Set("hitClip", new AudioClip { name = "hit" });

    // Taken out of the live list, the template gets no frames and no lookups; only its Instantiate
    // copies join the scene.
    GameObject star = Engine.Prefab(new GameObject("Star"));
    star.AddComponent<SpriteZoom>().Set("startOnAwake", true).Set("destroyOnActionEnd", true)
      .Set("startScale", new Vector2(0.3f, 0.3f)).Set("zoomStatus", new[] { Zoom(0f, 1f, 0f) });

    // Instantiate copies the tag, so clones are found by "Target"; the template itself is no
    // longer live, so it is never listed.
    GameObject target = Engine.Prefab(new GameObject("Target") { tag = "Target" });
    target.AddComponent<SpriteRenderer>();
    target.AddComponent<Collider2D>();
    target.AddComponent<Rigidbody2D>();
    // Grows, waits past the target's life, and shrinks away once hit.
    target.AddComponent<SpriteZoom>().Set("startOnAwake", true).Set("destroyOnActionEnd", true)
      .Set("zoomStatus", new[] { Zoom(1f, 0.5f, 10f), Zoom(0f, 0.5f, 0f) });
    target.AddComponent<Target>().Set("starParticleObject", star).Set("targetStatus", new[] {
      new TargetStatus { sprite = new Sprite { name = "red" }, particleObject = Particle("Red Particle") },
      new TargetStatus { sprite = new Sprite { name = "blue" }, particleObject = Particle("Blue Particle") } });
    new GameObject("TargetCreater").AddComponent<TargetCreater>().Set("targetObject", target);

    // The names "Bow 1" and "Bow 2" are what Shoot looks up; casting i gives player indexes 0 and
    // 1, matching GameManager.scores.
    for (int i = 0; i < 2; i++) {
      GameObject bow = new GameObject("Bow " + (i + 1)) { tag = "Bow" };
      bow.AddComponent<Bow>().playerName = (PlayerName)i;
      // With a target's default radius of 0.5, a hit needs the centres less than 0.6 apart.
      bow.AddComponent<Collider2D>().radius = 0.1f;
      bow.transform.position = bowRest[i];
    }
  }

  static ZoomStatus Zoom(float scale, float velocity, float wait) {
    return new ZoomStatus { targetScale = Vector2.one * scale, actionVelocity = velocity, waitTime = wait };
  }

  /// <summary>
  /// Each call makes a separate particle template; the tests expect its target position, with
  /// holdStartingPosition set, to act as an offset from where the particle starts.
  /// </summary>
  static GameObject Particle(string name) {
    GameObject particle = Engine.Prefab(new GameObject(name));
    particle.AddComponent<SpriteMove>().Set("startOnAwake", true).Set("destroyOnActionEnd", true).Set("moveStatus",
      new[] { new MoveStatus { targetPosition = new Vector2(1f, 1f), actionVelocity = 0.5f, holdStartingPosition = true } });
    return particle;
  }

  public static void Wait(float seconds) {
    // Rounding means a negative or tiny wait plays no frames.
    for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) {
      Engine.Frame(FrameTime);
    }
  }

  // Moves the player's bow onto the spot for one frame, then back off the field.
  public static void Shoot(int player, float x, float y) {
    Transform bow = GameObject.Find("Bow " + player).transform;
    bow.position = new Vector3(x, y);
    // Collisions and OnTriggerEnter2D happen only inside Frame.
    Engine.Frame(FrameTime);
    // Moving back without a frame leaves the bow's pair in the engine's touching set, so a shot at
    // the same spot needs one frame in between to register as a new entry.
    bow.position = bowRest[player - 1];
  }

  static void Report() {
    int[] scores = GameObject.Find("GameManager").GetComponent<GameManager>().scores;
    // The bar's horizontal scale is its value, and the object count includes every live object,
    // not only targets.
    Console.WriteLine($"time {Time.time:0.00} bar {GameObject.Find("Bar Meter").transform.localScale.x:0.00} scores {scores[0]} {scores[1]} objects {Engine.Count}");
    foreach (GameObject target in GameObject.FindGameObjectsWithTag("Target")) {
      Vector3 at = target.transform.position;
      Console.WriteLine($"  {target.GetComponent<SpriteRenderer>().sprite.name} at {at.x:0.00} {at.y:0.00} scale {target.transform.localScale.x:0.00}");
    }
  }

  public static void Main() {
    BuildScene();
    string line;
    // Ends at end of input, when ReadLine returns null.
    while ((line = Console.ReadLine()) != null) {
      // RemoveEmptyEntries lets several spaces separate words.
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds)) {
        Wait(seconds);
      } else if (words.Length == 4 && words[0] == "shoot" && (words[1] == "1" || words[1] == "2")
          && float.TryParse(words[2], out float x) && float.TryParse(words[3], out float y)) {
        Shoot(int.Parse(words[1]), x, y);
      } else {
        Console.WriteLine("usage: wait SECONDS | shoot PLAYER(1 or 2) X Y");
        // Skips the report for a line that was not understood.
        continue;
      }
      Report();
    }
  }
}
