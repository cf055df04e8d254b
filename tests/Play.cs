using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the engine stand-in's frame step.
/// </summary>
static class Play {
    /// <summary>
    /// Loads the scene with no key held; its scripts start at the next step.
    /// </summary>
    public static void Scene(string name) {
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) {
            Input.SetKey(key, false);
        }
        Application.LoadLevel(name);
        Engine.Step();
    }

    public static void Seconds(float seconds) {
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++) {
            Engine.Step();
        }
    }

    /// <summary>
    /// Takes an object out of the scene at the end of the next step.
    /// </summary>
    public static void Remove(string name) {
        Object.Destroy(GameObject.Find(name));
    }

    public static T Find<T>(string name) where T : class {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// A copy of the player's laser prefab, standing still on the target.
    /// </summary>
    public static Projectile Shoot(GameObject target, int damage) {
        Projectile shot = Drop(Find<PlayerShip>("Player").laser, target).GetComponent<Projectile>();
        shot.damage = damage;
        return shot;
    }

    public static GameObject Drop(GameObject prefab, GameObject target) {
        return (GameObject)Object.Instantiate(prefab, target.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// How many bars of the Shield Monitor are lit.
    /// </summary>
    public static int Bars() {
        return Array.FindAll(Object.FindObjectsOfType<Image>(), bar => bar.enabled).Length;
    }
}
