// Stand-in for the Unity engine: objects, components, scripts and transforms, written from the
// calls that src/ makes.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    // A destroyed object tests false, as in Unity.
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    // Takes effect at the end of the frame.
    public static void Destroy(Object o) => Engine.doomed.Add(o);

    public static void DontDestroyOnLoad(Object o) => Engine.kept.Add(o);

    // Copies a GameObject with its components and children; the copy is active.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)");
        copy.transform.position = position;
        return copy;
    }

    public static T[] FindObjectsOfType<T>() where T : Component =>
        Engine.objects.FindAll(o => o.activeInHierarchy && o.GetComponent<T>() != null).ConvertAll(o => o.GetComponent<T>()).ToArray();
}

public class GameObject : Object {
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();
    private bool active = true;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // An inactive object is a prefab: it gets no messages and Find does not see it.
    public void SetActive(bool value) => active = value;

    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

    public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

    public T GetComponentInChildren<T>() where T : class {
        T found = GetComponent<T>();
        foreach (Transform child in transform) {
            found = found ?? child.gameObject.GetComponentInChildren<T>();
        }
        return found;
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    // Sends a message to each enabled script of this object.
    internal void Message(string method, params object[] args) {
        foreach (Component c in components.ToArray()) {
            if (c is MonoBehaviour script && script.enabled) {
                script.Send(method, args);
            }
        }
    }

    internal GameObject Copy(string name) {
        GameObject copy = new GameObject(name) { tag = tag };
        copy.transform.localPosition = transform.localPosition;
        foreach (Component c in components) {
            if (!(c is Transform)) {
                copy.components.Add(c.CopyTo(copy));
            }
        }
        foreach (Transform child in transform) {
            child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform, false);
        }
        return copy;
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;

    // The component's own part of the frame step.
    internal virtual void Step() { }

    internal Component CopyTo(GameObject owner) {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        if (copy is MonoBehaviour script) {
            script.started = false;
        }
        return copy;
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;

    public void Invoke(string method, float delay) => InvokeRepeating(method, delay, 0);

    // Calls the method by name after delay seconds, then every rate seconds; rate 0 calls it once.
    public void InvokeRepeating(string method, float delay, float rate) =>
        Engine.invokes.Add(new Engine.Call { target = this, method = method, due = Time.time + delay, rate = rate });

    public void CancelInvoke(string method) => Engine.invokes.RemoveAll(c => c.target == this && c.method == method);

    public static void print(object message) => Debug.Log(message);

    // Calls this script's method of that name, private or not, as the engine's messages do.
    internal void Send(string method, params object[] args) {
        foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
            if (m.Name == method && m.GetParameters().Length == args.Length) {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
    }
}

public class Transform : Component, IEnumerable {
    public Vector3 localPosition;
    private readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }

    // The world position: the parent's plus the local one.
    public Vector3 position {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // Keeps the world position, or the local one when worldPositionStays is false.
    public void SetParent(Transform newParent, bool worldPositionStays) {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        if (worldPositionStays) {
            position = world;
        }
    }
}
