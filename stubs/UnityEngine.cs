// Stand-in for the Unity engine: what the scripts and the example call. It draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using static System.MathF;

namespace UnityEngine;

public class SerializeField : Attribute;

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class Object
{
    /// <summary>
    /// Only a null check: unlike Unity, where a destroyed object also tests false, an object passed
    /// to Destroy here still tests true.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
    /// <summary>
    /// Removes a GameObject from Live at once, where Unity waits until the frame ends; a component
    /// passed here is not removed, unlike Unity, which destroys it.
    /// </summary>
    public static void Destroy(Object o) => GameObject.Live.Remove(o as GameObject);
}

public class GameObject : Object
{
    public static List<GameObject> Live = new();
    internal List<Component> components = new();
    public string tag;
    public Transform transform;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Live.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => Live.Find(g => g.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Live.FindAll(g => g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Looks up non-public methods only, so a public Start or Update is never called here, though
    /// Unity calls public ones too.
    /// </summary>
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public static class Engine
{
    static HashSet<MonoBehaviour> started = new();

    public static void Frame()
    {
        List<MonoBehaviour> scripts = All<MonoBehaviour>();
        scripts.Where(started.Add).ToList().ForEach(s => s.Send("Start"));
        scripts.ForEach(s => s.Send("Update"));

        //Colliders are circles a unit across
        List<Collider2D> colliders = All<Collider2D>();
        // Sends OnTriggerEnter2D on every frame while two colliders overlap, where Unity sends it
        // only once on entry.
        colliders.ForEach(a => colliders.Where(b => b != a && (a.transform.position - b.transform.position).magnitude < 1)
            .ToList().ForEach(b => a.GetComponent<MonoBehaviour>()?.Send("OnTriggerEnter2D", b)));
    }

    static List<T> All<T>() => GameObject.Live.SelectMany(g => g.components.OfType<T>()).ToList();
}

public class Collider2D : Component;

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    public void Translate(Vector3 v)
    {
        (float sin, float cos) = SinCos(rotation.angle);
        position += new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

// Turns here are all about z
public record struct Quaternion(float angle)
{
    public static Quaternion Euler(Vector3 euler) => new(euler.z / Mathf.Rad2Deg);

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        new(a.angle + (((b.angle - a.angle) % Tau + 3 * PI) % Tau - PI) * Mathf.Clamp(t, 0, 1));
}

public static class Mathf
{
    public const float Rad2Deg = 180 / PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Clamp(float value, float min, float max) => Max(min, Min(max, value));
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed here, unlike Unity, where it is each frame's measured time.
    /// </summary>
    public static float deltaTime = 1 / 60f;
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color operator *(Color c, float f) => new(c.r * f, c.g * f, c.b * f, c.a * f);

    public static void RGBToHSV(Color c, out float H, out float S, out float V)
    {
        V = Max(c.r, Max(c.g, c.b));
        float range = V - Min(c.r, Min(c.g, c.b));
        S = V == 0 ? 0 : range / V;
        H = range == 0 ? 0 : ((V == c.r ? (c.g - c.b) / range : V == c.g ? 2 + (c.b - c.r) / range : 4 + (c.r - c.g) / range) / 6 + 1) % 1;
    }

    public static Color HSVToRGB(float H, float S, float V)
    {
        float Channel(float n) => V - V * S * Mathf.Clamp(Min((n + H * 6) % 6, 4 - (n + H * 6) % 6), 0, 1);
        return new(Channel(5), Channel(3), Channel(1));
    }
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class ParticleSystem : Component
{
    public MainModule main = new();

    public class MainModule
    {
        public Color startColor;
    }
}

public class Camera : Component
{
    public Color backgroundColor;
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    public Vector3 ScreenToWorldPoint(Vector3 pixels) => transform.position + pixels * 0.01f;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => bools[name] = value;
}

public record struct Touch(Vector3 position);

public static class Input
{
    public static Touch[] touches = [];
    public static bool mouseDown;
    public static Vector3 mousePosition;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetMouseButton(int button) => button == 0 && mouseDown;
}

public static class Application
{
    public static string version => Assembly.GetEntryAssembly().GetName().Version.ToString();
}

public static class PlayerPrefs
{
    /// <summary>
    /// Each key is a .pref file in the working directory, unlike Unity's own PlayerPrefs store.
    /// </summary>
    public static bool HasKey(string key) => File.Exists(key + ".pref");
    public static int GetInt(string key) => HasKey(key) ? int.Parse(File.ReadAllText(key + ".pref")) : 0;
    public static void SetInt(string key, int value) => File.WriteAllText(key + ".pref", value.ToString());
}
