/*
 * Runs the game's scripts against the stub engine with no editor or host loop and checks what they
 * do from the state they leave and the text they print. The test constructor resets the static
 * scene, the time scale and the console writer, and each test then builds the few objects it needs
 * with Add and Spawner. Run steps the frames and returns only what those frames printed. Because
 * xUnit builds a fresh GameTests instance for each test, every test begins from an empty scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// One class, since the scene is static: each test lays out its own.
public class GameTests
{
    /// <summary>
    /// With NewLine set to '|', each Console.WriteLine ends in '|', so a whole run's output can be
    /// compared as one string such as "Test|Test|".
    /// </summary>
    readonly StringWriter output = new() { NewLine = "|" };

    public GameTests()
    {
        Engine.scene.Clear();
        Time.timeScale = 1;
        Console.SetOut(output);
    }

    // Returns what the frames printed, a line a '|'.
    string Run(int frames)
    {
        // Clearing first means Run returns only this call's output. SpawnerDrawsItsGizmos reads
        // output directly because it prints without calling Run.
        output.GetStringBuilder().Clear();
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return output.ToString();
    }

    /// <summary>
    /// The new object's name and tag are both the given tag, and it sits at (x, 0, z). The
    /// component is added last and returned, so callers set its fields straight away.
    /// </summary>
    static T Add<T>(string tag, float x = 0, float z = 0) where T : Component, new()
    {
        var o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        return o.AddComponent<T>();
    }

    static SpawnScript Spawner(int max, float x = 0)
    {
        var spawner = Add<SpawnScript>("Spawners", x);
        // Removing the prefab from the scene keeps it from being counted by Beasts() or sent
        // messages. Only copies made from it enter the scene.
        Engine.scene.Remove(spawner.beastPrefab = new GameObject("Beast") { tag = "Beasts" });
        spawner.maxBeasts = max;
        return spawner;
    }

    static GameObject[] Beasts() => GameObject.FindGameObjectsWithTag("Beasts");

    [Fact]
    public void BeastsRoamAndTurnAwayFromWhatIsAhead()
    {
        // After a step of 0.1, walls are 1.4 ahead (a turn of 42 / 1.4 = 30), the last too far.
        var beasts = Enumerable.Range(0, 32).Select(i =>
        {
            Add<Collider>("Wall", 10 * i, i < 30 ? 3 : 5);
            var beast = Add<Cicken>("Beasts", 10 * i);
            (beast.speed, beast.turnAngle, beast.turningRate) = (6, 42, 50);
            return beast.transform;
        }).ToList();
        // A 90 degree turn points this beast along +x, so its forward vector's x, the sine of its
        // yaw, is 1.
        beasts[30].Rotate(Vector3.up * 90);
        Run(1);

        var sines = beasts.Select(b => Math.Round(b.TransformDirection(Vector3.forward).x, 4)).ToList();
        // Among the first thirty beasts, the only nonzero rounded sines are -0.5 and 0.5, so they
        // turned 30 degrees, and both ways occur.
        Equal(new[] { -0.5, 0.5 }, sines.Take(30).Where(t => t != 0).Distinct().Order());
        Equal(new double[] { 1, 0 }, sines.Skip(30));
        // At speed 6 and deltaTime 1/60, one frame moves the turned beast 0.1 along x, from 300 to
        // 300.1.
        Equal(300.1f, beasts[30].position.x, 4);
    }

    [Fact]
    public void TouchingObjectsLogTest()
    {
        // The unit boxes at 0 and 0.9 overlap, since 0.9 <= 1. The one at 2 is 1.1 and 2 away from
        // the others, so it touches neither. Two logs are expected, and speed 0 keeps the boxes
        // still.
        foreach (var x in new[] { 0, 0.9f, 2 })
        {
            Add<Collider>("Beasts", x).gameObject.AddComponent<Cicken>().speed = 0;
        }
        Equal("Test|Test|", Run(1));
    }

    [Fact]
    public void SpawnerMakesOneBeastAFrameUpToMaxBeasts()
    {
        Spawner(3, 100).spawnRange = 10;
        Run(2);
        Equal(2, Beasts().Length);
        // After three more frames the count stays at maxBeasts, 3, and every beast lies within
        // spawnRange 10 of the spawner at x = 100.
        Run(3);
        Equal(3, Beasts().Length);
        All(Beasts(), b => InRange(b.transform.position.x, 90, 110));
    }

    [Fact]
    public void SpawnerDrawsItsGizmos()
    {
        Spawner(0, 1).spawnRange = 20;
        Engine.DrawGizmos();
        Equal("sphere of radius 5 at (1, 0, 0)|wire sphere of radius 20 at (1, 0, 0)|", output.ToString());
    }

    [Fact]
    public void BeastThatSeesTheDuckFreezesTimeAndShowsTheUI()
    {
        var ui = Add<Canvas>("UI");
        ui.enabled = false;
        // A wall hides the first duck.
        Add<findDuck>("Beasts");
        Add<Collider>("Wall", 0, 3);
        Add<Collider>("Duck", 0, 4);
        Equal(("", false), (Run(1), ui.enabled));
        Add<findDuck>("Beasts", 20);
        Add<Collider>("Duck", 20, 5);
        // Only one "Duck!" is expected: the first beast still sees the wall and not its duck.
        Equal(("Duck!|", 0f, true), (Run(1), Time.timeScale, ui.enabled));
    }

    [Fact]
    public void DuckQuacksWhenTheDrawIsAtMostQuackChance()
    {
        var quack = Add<AudioSource>("Duck").gameObject.AddComponent<quack>();
        quack.quackClip = new AudioClip { name = "quack" };
        // The draw is then always 0.
        (quack.quackChanceIn, quack.quackChance) = (1, -1);
        Equal("", Run(1));
        quack.quackChance = 0;
        // Once quackChance is 0, the draw of 0 meets it and the clip plays at volume 0.7.
        Equal("Duck plays quack at 0.7|", Run(1));
    }

    [Fact]
    public void KeysHideTheIntroRestartAndQuit()
    {
        var intro = Add<Canvas>("IntroUI");
        var ui = Add<Canvas>("UI");
        Add<quit>("Quit");
        Spawner(2);
        Add<Collider>("Duck");
        Input.held.Add("mouse0");
        // Holding mouse0 for three frames is enough to hide the intro canvas.
        Run(3);
        False(intro.enabled);

        Time.timeScale = 0;
        Input.held.Add("r");
        Run(1);
        // The spawner starts over in the same frame.
        Equal((1, null, 1f, false), (Beasts().Length, GameObject.FindGameObjectWithTag("Duck"), Time.timeScale, ui.enabled));
        Input.held.Remove("r");
        Input.held.Add("escape");
        Run(1);
        True(Application.quitting);
    }
}
