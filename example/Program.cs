// The editor's part: lays out the scene, then runs frames from lines such as "1 r".
using System;
using UnityEngine;

new GameObject("IntroUI") { tag = "IntroUI" }.AddComponent<Canvas>();
new GameObject("UI") { tag = "UI" }.AddComponent<Canvas>().enabled = false;
new GameObject("Quit").AddComponent<quit>();
var beast = Prefab("Beasts", 30, 0, 10);
beast.AddComponent<findDuck>();
// Slow and wide, ahead of the herd, so that a beast soon meets it.
var duck = Prefab("Duck", 1, 15, 3);
duck.GetComponent<Cicken>().speed = 0.5f;
duck.GetComponent<Collider>().size = new Vector3(2, 1, 2);
duck.AddComponent<AudioSource>();
duck.AddComponent<quack>().quackClip = new AudioClip { name = "quack" };

Engine.DrawGizmos();
int frames = 0;
for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
{
    var words = line.Split();
    Input.held.Clear();
    Input.held.UnionWith(words[1..]);
    for (int n = int.Parse(words[0]); n > 0 && !Application.quitting; n--, frames++)
    {
        Engine.Frame();
    }
    Console.WriteLine($"frame {frames}: Beasts {Count("Beasts")}, Duck {Count("Duck")}, timeScale {Time.timeScale}, UI {Shown("UI")}, IntroUI {Shown("IntroUI")}");
}

// A roaming prefab, out of the scene, and its spawner.
GameObject Prefab(string tag, int max, float z, float range)
{
    var prefab = new GameObject(tag) { tag = tag };
    Engine.scene.Remove(prefab);
    prefab.AddComponent<Collider>();
    prefab.AddComponent<Cicken>();
    var spawner = new GameObject("Spawner") { tag = "Spawners" }.AddComponent<SpawnScript>();
    (spawner.beastPrefab, spawner.maxBeasts, spawner.spawnRange) = (prefab, max, range);
    spawner.transform.position = new Vector3(0, 0, z);
    return prefab;
}

int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
bool Shown(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Canvas>().enabled;
