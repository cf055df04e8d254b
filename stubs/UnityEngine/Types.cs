// Stand-in for the Unity engine: vectors, colours and the maths and random helpers that src/ calls.
using System.Globalization;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;

    public static readonly Vector3 left = new Vector3(-1, 0), right = new Vector3(1, 0);

    public Vector3(float x, float y, float z = 0) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

// Rotation is not modelled; only the identity is called.
public struct Quaternion {
    public static readonly Quaternion identity = new Quaternion();
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public static class Mathf {
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

    // t is clamped to 0..1.
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
}

// Draws from System.Random; InitState makes a run repeatable.
public static class Random {
    private static System.Random source = new System.Random();

    public static void InitState(int seed) => source = new System.Random(seed);
    public static float value => source.NextSingle();
    // max is excluded.
    public static int Range(int min, int max) => source.Next(min, max);
}
