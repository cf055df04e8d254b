// Stand-in for the Unity engine: the host's frame step, time, keys, scene loading and the console,
// written from the calls that src/ makes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// What the engine does around the scripts; the host registers the scenes and steps the frames.
public static class Engine {
    // The build settings' scene list: LoadLevel builds the scene with the builder of its name.
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static readonly HashSet<Object> kept = new HashSet<Object>();
    internal static readonly List<Call> invokes = new List<Call>();
    internal static string levelToLoad;
    private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    internal class Call {
        public MonoBehaviour target;
        public string method;
        public float due, rate;
    }

    // One frame: Start for new scripts, bodies and animations, triggers, Update, due invokes, then
    // the frame's destroys and scene load.
    public static void Step() {
        Time.time += Time.deltaTime;
        for (List<MonoBehaviour> fresh; (fresh = Scripts().FindAll(s => !s.started)).Count > 0; ) {
            foreach (MonoBehaviour script in fresh) {
                script.started = true;
                script.Send("Start");
            }
        }
        foreach (GameObject o in objects.FindAll(o => o.activeInHierarchy)) {
            o.components.ForEach(c => c.Step());
        }
        Trigger();
        foreach (MonoBehaviour script in Scripts().FindAll(s => s.started)) {
            script.Send("Update");
        }
        foreach (Call call in invokes.FindAll(c => c.due <= Time.time)) {
            // An earlier call of this frame may have cancelled it.
            if (invokes.Contains(call)) {
                if (call.rate > 0) {
                    call.due += call.rate;
                } else {
                    invokes.Remove(call);
                }
                call.target.Send(call.method);
            }
        }
        EndFrame();
    }

    // Sends OnDrawGizmos to the scripts, as the editor's scene view does.
    public static void DrawGizmos() => Scripts().ForEach(s => s.Send("OnDrawGizmos"));

    private static List<MonoBehaviour> Scripts() {
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        foreach (GameObject o in objects.FindAll(o => o.activeInHierarchy)) {
            foreach (Component c in o.components) {
                if (c is MonoBehaviour script && script.enabled) {
                    scripts.Add(script);
                }
            }
        }
        return scripts;
    }

    // OnTriggerEnter2D goes to both objects when their boxes begin to overlap.
    private static void Trigger() {
        Collider2D[] boxes = Array.FindAll(Object.FindObjectsOfType<Collider2D>(), b => b.enabled);
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Length; i++) {
            for (int j = i + 1; j < boxes.Length; j++) {
                Collider2D a = boxes[i], b = boxes[j];
                Vector3 pa = a.transform.position, pb = b.transform.position;
                if (Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y) {
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) {
                        a.gameObject.Message("OnTriggerEnter2D", b);
                        b.gameObject.Message("OnTriggerEnter2D", a);
                    }
                }
            }
        }
        touching = now;
    }

    private static void EndFrame() {
        foreach (Object o in doomed.ToArray()) {
            Remove(o as GameObject);
        }
        doomed.Clear();
        if (levelToLoad != null) {
            // Every object not passed to DontDestroyOnLoad goes with the old scene.
            objects.FindAll(o => o.transform.parent == null && !kept.Contains(o)).ForEach(Remove);
            Application.loadedLevelName = levelToLoad;
            levelToLoad = null;
            scenes[Application.loadedLevelName]();
        }
        Input.EndFrame();
    }

    private static void Remove(GameObject o) {
        if (o) {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in o.transform) {
                Remove(child.gameObject);
            }
            o.transform.SetParent(null, true);
            objects.Remove(o);
            invokes.RemoveAll(c => c.target.gameObject == o);
        }
    }
}

public static class Time {
    public static float deltaTime = 1f / 60;
    public static float time;
}

public enum KeyCode { LeftArrow, RightArrow, Space }

// The host presses and releases keys between frames; GetKeyDown and GetKeyUp hold in the frame of
// the change.
public static class Input {
    private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

    public static void SetKey(KeyCode key, bool down) {
        if (down) {
            held.Add(key);
        } else {
            held.Remove(key);
        }
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

    internal static void EndFrame() {
        before.Clear();
        before.UnionWith(held);
    }
}

public static class Application {
    public static string loadedLevelName;
    // Set by Quit, for the host to read.
    public static bool quitRequested;

    // Takes effect at the end of the frame.
    public static void LoadLevel(string name) {
        if (Engine.scenes.ContainsKey(name)) {
            Engine.levelToLoad = name;
        } else {
            Debug.Log("Level '" + name + "' is not in the build settings");
        }
    }

    public static void Quit() => quitRequested = true;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

// Writes each shape to the console, as the editor's scene view would show it.
public static class Gizmos {
    public static void DrawWireCube(Vector3 center, Vector3 size) => Debug.Log("Gizmo wire cube at " + center + " size " + size);
    public static void DrawWireSphere(Vector3 center, float radius) => Debug.Log("Gizmo wire sphere at " + center + " radius " + radius);
}
