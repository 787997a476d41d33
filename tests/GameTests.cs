using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
  /// <summary>
  /// Each test starts with a fresh scene at time 0.
  /// </summary>
  public GameTests() {
    Program.BuildScene();
  }

  static GameObject[] Targets() => GameObject.FindGameObjectsWithTag("Target");

  // Plays until a target appears.
  static GameObject Spawn() {
    // Waits one frame at a time until the count grows; new objects are appended, so the newest
    // target is at index count.
    int count = Targets().Length;
    while (Targets().Length == count) Program.Wait(Program.FrameTime);
    return Targets()[count];
  }

  static string Output(Action action) {
    TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    action();
    Console.SetOut(console);
    return output.ToString();
  }

  /// <summary>
  /// Shoots at the target's current spot and returns whichever coloured particle clone is found
  /// first, or null if none is.
  /// </summary>
  static GameObject Burst(GameObject target, int player = 1) {
    Vector3 at = target.transform.position;
    Program.Shoot(player, at.x, at.y);
    return GameObject.Find("Red Particle(Clone)") ?? GameObject.Find("Blue Particle(Clone)");
  }

  [Fact]
  public void SpawnPutsACopyOfTheTemplateUnderTheCreatorAfterTheInterval() {
    // 0.9 seconds is 27 frames, and the test expects no target yet.
    Program.Wait(0.9f);
    Assert.Empty(Targets());
    GameObject target = Spawn();
    Assert.InRange(target.transform.position.x, -10f, 10f);
    Assert.InRange(target.transform.position.y, -5f, 5f);
    Assert.Same(GameObject.Find("TargetCreater").transform, target.transform.parent);
    Assert.Contains(target.GetComponent<SpriteRenderer>().sprite.name, new[] { "red", "blue" });
  }

  [Fact]
  public void SpawnCapsTheCountRefusesCrowdedSpotsAndShortensTheInterval() {
    TargetCreater creater = GameObject.Find("TargetCreater").GetComponent<TargetCreater>();
    FieldInfo interval = typeof(TargetCreater).GetField("waitTime", BindingFlags.Instance | BindingFlags.NonPublic);
    // Seeding makes Random.value repeat, so spawn spots are the same on every run.
    Random.InitState(1);
    Spawn();
    // The test expects the first spawn to cut the interval to 0.995, checked to five decimal
    // places.
    Assert.Equal(0.995f, (float)interval.GetValue(creater), 5);
    // The same seed picks the same spot, where the first target stands: the interval passes empty.
    Random.InitState(1);
    Program.Wait(1f);
    Program.Wait(0.9f);
    Assert.Single(Targets());
    // A different seed picks another spot, and the test expects a second target within 0.2
    // seconds.
    Random.InitState(2);
    Program.Wait(0.2f);
    Assert.Equal(2, Targets().Length);
    // Just above 0.5, so the next cut shows where the interval stops.
    creater.Set("waitTime", 0.502f);
    int most = 0;
    // 150 frames is 5 seconds; the test expects the count to peak at 5 and the interval to end at
    // exactly 0.5.
    for (int i = 0; i < 150; i++) {
      Program.Wait(Program.FrameTime);
      most = Math.Max(most, Targets().Length);
    }
    Assert.Equal(5, most);
    Assert.Equal(0.5f, (float)interval.GetValue(creater));
  }

  [Fact]
  public void TargetDestroysItselfFiveSecondsAfterItAppeared() {
    GameObject target = Spawn();
    Program.Wait(4.9f);
    Assert.Contains(target, Targets());
    Program.Wait(0.2f);
    Assert.DoesNotContain(target, Targets());
  }

  [Fact]
  public void OnlyABowHitScoresStopsTheTargetAndBurstsIt() {
    GameObject target = Spawn();
    // A nonzero velocity makes the hit's reset to zero visible.
    target.GetComponent<Rigidbody2D>().velocity = Vector2.one;
    GameObject bow = GameObject.Find("Bow 2");
    // Without the tag, the overlap is expected to give no output and no new objects.
    bow.tag = "Untagged";
    int count = Engine.Count;
    Assert.Equal("", Output(() => Burst(target, 2)));
    Assert.Equal(count, Engine.Count);
    // This frame, with the bow back at rest, clears the pair from the touching set, so the next
    // shot counts as a new entry.
    Program.Wait(Program.FrameTime);
    bow.tag = "Bow";
    string log = Output(() => Burst(target, 2));
    Assert.Contains("PLAYER2 hit " + target.GetComponent<SpriteRenderer>().sprite.name + ", score 1", log);
    Assert.Contains("sound: hit", log);
    // The test expects the hit to add exactly 60 live objects.
    Assert.Equal(count + 60, Engine.Count);
    Assert.Equal(Vector2.zero, target.GetComponent<Rigidbody2D>().velocity);
  }

  [Fact]
  public void GetTargetRaisesThatPlayersScoreAndLogsTheSprite() {
    GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    // Index 1 is PLAYER2, so only the second score rises.
    Assert.Contains("blue", Output(() => manager.getTarget(1, "blue")));
    Assert.Equal(new[] { 0, 1 }, manager.scores);
  }

  [Fact]
  public void TimerDrainsTheBarAndStopsPastTheLimit() {
    Transform bar = GameObject.Find("Bar Meter").transform;
    // Half of the 60-second limit is expected to leave the bar at 0.5.
    Program.Wait(30f);
    Assert.Equal(0.5f, bar.localScale.x, 2);
    Program.Wait(31f);
    Assert.False(GameObject.Find("Timer").GetComponent<Timer>().isActive);
    float last = bar.localScale.x;
    Assert.Equal(0f, last, 2);
    Program.Wait(1f);
    Assert.Equal(last, bar.localScale.x);
  }

  [Fact]
  public void ZoomGrowsWaitsAndNextStepCutsTheWaitShort() {
    GameObject target = Spawn();
    // The test expects the target to be partway through growing after 0.2 seconds.
    Program.Wait(0.2f);
    Assert.InRange(target.transform.localScale.x, 0.3f, 0.5f);
    Program.Wait(1f);
    Assert.Equal(1f, target.transform.localScale.x);
    // Ends the 10-second wait early, so shrinking starts.
    target.GetComponent<SpriteZoom>().NextStep();
    Program.Wait(0.2f);
    Assert.InRange(target.transform.localScale.x, 0.5f, 0.7f);
  }

  [Fact]
  public void MoveOffsetStepsEndAtTheStartPlusTheOffset() {
    GameObject particle = Burst(Spawn());
    // Replaces the burst's steps with two offsets; StartAction restarts from the particle's
    // current spot.
    SpriteMove move = particle.GetComponent<SpriteMove>().Set("moveStatus", new[] {
      new MoveStatus { targetPosition = new Vector2(2f, 0f), waitTime = 1f, holdStartingPosition = true },
      new MoveStatus { targetPosition = new Vector2(0f, 2f), waitTime = 1f, holdStartingPosition = true } });
    Vector3 start = particle.transform.localPosition;
    move.StartAction();
    Program.Wait(0.5f);
    Assert.InRange(particle.transform.localPosition.x - start.x, 0.8f, 1.2f);
    Program.Wait(1f);
    Assert.Equal((Vector2)start + new Vector2(2f, 0f), (Vector2)particle.transform.localPosition);
    Program.Wait(1.5f);
    Assert.Equal((Vector2)start + new Vector2(2f, 2f), (Vector2)particle.transform.localPosition);
  }

  [Fact]
  public void AtTheEndOfTheirStepsMoveAndZoomDestroyLoopOrStopAsSet() {
    GameObject target = Spawn();
    SpriteMove looping = Burst(target).GetComponent<SpriteMove>().Set("loop", true);
    // The star clone comes from the same hit.
    SpriteZoom stopping = GameObject.Find("Star(Clone)").GetComponent<SpriteZoom>().Set("destroyOnActionEnd", false);
    Program.Wait(1.5f);
    Assert.True(looping.GetIsActive());
    Assert.False(stopping.GetIsActive());
    // Of the burst and the hit target only those two are left.
    Assert.DoesNotContain(target, Targets());
    // The 7 are the scene's objects: GameManager, Bar Meter, Timer, SeManager, TargetCreater and
    // the two bows.
    Assert.Equal(7 + 2 + Targets().Length, Engine.Count);
  }

  [Fact]
  public void HitSoundPlaysTheClipOfTheScenesSeManager() {
    // The instance cached in an earlier test's scene is gone and compares equal to null, so
    // Instance looks up this scene's SeManager again.
    Assert.Same(GameObject.Find("SeManager").GetComponent<SeManager>(), SingletonMonoBehaviour<SeManager>.Instance);
    Assert.Equal("sound: hit", Output(() => SingletonMonoBehaviour<SeManager>.Instance.PlayHitSound()).Trim());
  }
}
