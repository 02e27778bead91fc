// A plain stand-in for the Unity engine (no renderer, no audio device): only what src/ and host/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> Objects = new();
    internal static List<T> All<T>() => Objects.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Load(string scene)
    {
        SceneManager.next = null;
        Objects.Clear();
        Time.timeSinceLevelLoad = 0;
        SceneManager.Builders[scene]();
    }

    public static void Frame(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        Time.timeSinceLevelLoad += dt;
        var scripts = All<MonoBehaviour>();
        foreach (var s in scripts.Where(s => !s.started))
        {
            s.started = true;
            s.Send("Start");
        }
        // Update goes to every script, enabled or not, unlike Unity, which skips disabled
        // behaviours.
        scripts.ForEach(s => s.Send("Update"));
        All<Rigidbody>().ForEach(b => b.Step(dt));
        Input.Down.Clear();
        if (SceneManager.next != null)
            Load(SceneManager.next);
    }
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name, unlike Unity, which adds a (Clone) suffix.
        var copy = new GameObject(original.name);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        original.components.ForEach(c => c.CopyTo(copy));
        return copy;
    }

    /// <summary>
    /// Removes the component at once, unlike Unity, which destroys it at the end of the current
    /// frame.
    /// </summary>
    public static void Destroy(Component component) => component.gameObject.components.Remove(component);
}

public class GameObject : Object
{
    public string tag;
    public readonly Transform transform = new();
    internal readonly List<Component> components = new();

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        foreach (var type in components)
            Add((Component)Activator.CreateInstance(type));
        Engine.Objects.Add(this);
    }

    internal void Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.Find(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    internal void CopyTo(GameObject owner) => owner.Add((Component)MemberwiseClone());
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform
{
    public Vector3 position, localScale = Vector3.one;
    public Quaternion rotation = Q.Identity;
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    public Vector3 forward => N.Transform(N.UnitZ, rotation);
    public void Translate(Vector3 translation) => position = (N)position + N.Transform(translation, rotation);

    public void Rotate(Vector3 eulers)
    {
        var r = eulers * (MathF.PI / 180);
        rotation = (Q)rotation * Q.CreateFromYawPitchRoll(r.y, r.x, r.z);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 one => N.One;
    public static Vector3 up => N.UnitY;
    public static Vector3 forward => N.UnitZ;
    public static implicit operator N(Vector3 v) => new N(v.x, v.y, v.z);
    public static implicit operator Vector3(N v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator *(Vector3 a, float f) => (N)a * f;
    public static Vector3 operator *(float f, Vector3 a) => (N)a * f;
    public static float Distance(Vector3 a, Vector3 b) => N.Distance(a, b);
}

public record struct Quaternion(float x, float y, float z, float w)
{
    public static implicit operator Q(Quaternion q) => new Q(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(Q q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Q.Normalize(Q.Slerp(a, b, t));
}

public record struct Color(float r, float g, float b)
{
    public static Color yellow => new Color(1, 0.92f, 0.016f);
    public static Color green => new Color(0, 1, 0);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float min, float max) => min + (max - min) * random.NextSingle();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime, time, timeSinceLevelLoad;
}

public enum KeyCode { Return, Escape }

public static class Input
{
    public static readonly Dictionary<string, float> Axes = new();
    public static readonly HashSet<string> Down = new();
    public static bool anyKeyDown => Down.Count > 0;
    public static float GetAxis(string axis) => Axes.GetValueOrDefault(axis);
    public static bool GetKeyDown(KeyCode key) => Down.Contains(key.ToString());
}

public static class Application
{
    public static bool HasQuit;
    public static void Quit() => HasQuit = true;
}

public record struct Material(Color color);

public class Renderer : Component
{
    public Material material;
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    float playingUntil;
    public bool isPlaying => Time.time < playingUntil;

    public void Play()
    {
        Console.WriteLine("(plays " + clip.name + ")");
        // Counts as playing for one second whatever the clip, unlike Unity, where playing lasts as
        // long as the clip.
        playingUntil = Time.time + 1;
    }
}

public class Collider : Component
{
    internal N Half => (N)transform.localScale / 2;

    internal bool Overlaps(N center, N half)
    {
        var gap = N.Abs(center - transform.position) - Half - half;
        return gap.X < 0 && gap.Y < 0 && gap.Z < 0;
    }

    // How far along the ray it enters this box; a box that the ray starts inside is not hit.
    internal float Entry(Ray ray)
    {
        var t1 = ((N)transform.position - Half - ray.origin) / ray.direction;
        var t2 = ((N)transform.position + Half - ray.origin) / ray.direction;
        var near = N.Min(t1, t2);
        var far = N.Max(t1, t2);
        float enter = MathF.Max(near.X, MathF.Max(near.Y, near.Z));
        return enter > 0 && enter <= MathF.Min(far.X, MathF.Min(far.Y, far.Z)) ? enter : float.PositiveInfinity;
    }
}

public class Collision { }

public record struct Ray(Vector3 origin, Vector3 direction);

public record struct RaycastHit(Collider collider);

public static class Physics
{
    public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) =>
        Engine.All<Collider>().Where(c => c.Overlaps(center, halfExtents)).ToArray();

    public static bool Raycast(Ray ray, out RaycastHit hit)
    {
        hit = new RaycastHit(Engine.All<Collider>().MinBy(c => c.Entry(ray)));
        return hit.collider?.Entry(ray) < float.PositiveInfinity;
    }
}

public class Rigidbody : Component
{
    N velocity;
    bool resting;

    public void AddForce(Vector3 force)
    {
        velocity += (N)force * 0.02f;
        resting = false;
    }

    internal void Step(float dt)
    {
        if (resting)
            return;
        velocity.Y -= 9.81f * dt;
        var own = gameObject.GetComponent<Collider>();
        N next = (N)transform.position + velocity * dt;
        // A body that would overlap another collider stays put, loses its velocity, gets
        // OnCollisionEnter once and ignores gravity until the next AddForce, unlike Unity, which
        // keeps simulating it.
        resting = Physics.OverlapBox(next, own.Half).Any(c => c != own);
        if (!resting)
            transform.position = next;
        else
        {
            velocity = N.Zero;
            gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send("OnCollisionEnter", new Collision()));
        }
    }
}
