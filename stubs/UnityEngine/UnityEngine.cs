// A plain stand-in for the Unity engine, which can't run here: what the scripts call, and Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public static Color yellow;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        original.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        return copy;
    }

    /// <summary>
    /// Unity delays destruction until the end of the frame, but here the object leaves the scene at
    /// once, so later messages in the same frame skip it.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.scene.Remove(obj);
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is accepted as a tag here, whereas Unity throws when a tag is not defined in the
    /// project.
    /// </summary>
    public string tag;
    public readonly Transform transform = new();
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.scene.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(o => o.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class Canvas : Behaviour { }

// Turns about the up axis only.
public class Transform
{
    public Vector3 position;
    double yaw;

    public void Translate(Vector3 translation) => position += TransformDirection(translation);
    public void Rotate(Vector3 eulers) => yaw += eulers.y * Math.PI / 180;
    public Vector3 TransformDirection(Vector3 v) =>
        new((float)(v.x * Math.Cos(yaw) + v.z * Math.Sin(yaw)), v.y, (float)(v.z * Math.Cos(yaw) - v.x * Math.Sin(yaw)));
}

// A box of this size round its object's position, as tall as anything here.
public class Collider : Component
{
    public Vector3 size = new(1, 1, 1);

    internal bool Touches(Collider c) => Math.Abs(transform.position.x - c.transform.position.x) <= (size.x + c.size.x) / 2
        && Math.Abs(transform.position.z - c.transform.position.z) <= (size.z + c.size.z) / 2;
}

public class Collision { }

public struct RaycastHit
{
    public Collider collider;
    public float distance;
}

public static class Physics
{
    // The nearest collider that a level ray meets within maxDistance, not one it starts in.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new() { distance = maxDistance };
        foreach (var c in Engine.Colliders())
        {
            Vector3 p = c.transform.position, s = c.size;
            var (inX, outX) = Slab(origin.x - p.x, direction.x, s.x / 2);
            var (inZ, outZ) = Slab(origin.z - p.z, direction.z, s.z / 2);
            float enter = Math.Max(inX, inZ);
            if (enter >= 0 && enter <= Math.Min(outX, outZ) && enter <= hitInfo.distance)
            {
                hitInfo = new() { collider = c, distance = enter };
            }
        }
        return hitInfo.collider != null;
    }

    static (float, float) Slab(float origin, float direction, float half)
    {
        float a = (-half - origin) / direction, b = (half - origin) / direction;
        return (Math.Min(a, b), Math.Max(a, b));
    }
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Unity's deltaTime is the measured frame time scaled by timeScale, but here every frame lasts
    /// a fixed 1/60 of timeScale, so 1 gives 1/60 and 0 gives 0.
    /// </summary>
    public static float deltaTime => timeScale / 60;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    /// <summary>
    /// Unity's float Range can return max, whereas here NextDouble stays below 1, so max is never
    /// reached.
    /// </summary>
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// The body is empty here, whereas Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Gizmos
{
    public static Color color;
    public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"sphere of radius {radius} at {center}");
    public static void DrawWireSphere(Vector3 center, float radius)
    {
        Console.Write("wire ");
        DrawSphere(center, radius);
    }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"{gameObject.name} plays {clip.name} at {volumeScale}");
}

// Held by the host: "mouse0" or a key's name.
public static class Input
{
    public static readonly HashSet<string> held = new();
    public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
    public static bool GetKey(string name) => held.Contains(name);
}

public static class Application
{
    public static bool quitting;
    public static void Quit() => quitting = true;
}

// The scene, a frame of it, and the editor's gizmo pass. A message is a method found by name.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    static readonly HashSet<MonoBehaviour> started = new();

    internal static List<Collider> Colliders() => scene.Select(o => o.GetComponent<Collider>()).OfType<Collider>().ToList();
    static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    // Not to objects destroyed in the frame.
    static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
    {
        foreach (var s in scripts.Where(s => scene.Contains(s.gameObject)))
        {
            // Only non-public instance methods are found here, whereas Unity sends a message to a
            // method of that name whatever its access.
            s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(s, args);
        }
    }

    // Start to new scripts, Update to all, then OnCollisionStay to those that touch another.
    public static void Frame()
    {
        var scripts = Scripts(scene);
        Send(scripts.Where(started.Add).ToList(), "Start");
        Send(scripts, "Update");
        var bodies = Colliders();
        foreach (var a in bodies)
        {
            Send(Scripts(bodies.Where(b => b != a && a.Touches(b)).Select(b => a.gameObject)), "OnCollisionStay", new Collision());
        }
    }

    public static void DrawGizmos() => Send(Scripts(scene), "OnDrawGizmos");
}
