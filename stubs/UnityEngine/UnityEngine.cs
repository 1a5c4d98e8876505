// A plain stand-in for the Unity engine, not Unity itself: only the members the scripts and the example level call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public class Transform
{
    private Transform parent;
    private Vector3 localPosition;

    // The world position: a child moves with its parent.
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    /// <summary>
    /// Fixed axes; Unity rotates these with the transform, and this stub has no rotation.
    /// </summary>
    public Vector3 right => new Vector3(1, 0, 0);
    public Vector3 up => new Vector3(0, 1, 0);

    public void SetParent(Transform parent, bool worldPositionStays = true)
    {
        Vector3 world = position;
        this.parent = parent;
        if (worldPositionStays) position = world;
    }
}

public class GameObject
{
    private readonly List<Component> components = new();
    public string tag;
    public Transform transform { get; } = new Transform();

    public T GetComponent<T>() where T : Component => (T)components.Find(component => component is T);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Calls the method on every component and does nothing if none has it; Unity by default logs
    /// an error when no receiver is found.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

/// <summary>
/// A plain field that nothing here integrates, so its y can be changed in place; in Unity velocity
/// is a property and physics moves the body.
/// </summary>
public class Rigidbody2D : Component { public Vector2 velocity; }

public class SpriteRenderer : Component { public bool isVisible; }

public class Collider2D : Component { }

public struct ContactPoint2D { public Vector2 normal; }

public class Collision2D
{
    public GameObject gameObject;
    public ContactPoint2D[] contacts;
    public Transform transform => gameObject.transform;
}

public enum KeyCode { Space }

public static class Input
{
    private static HashSet<string> held = new();
    private static HashSet<string> heldBefore = new();

    // The keys held in the next frame, by name ("space", "a").
    public static void SetKeys(IEnumerable<string> keys)
    {
        heldBefore = held;
        held = new HashSet<string>(keys);
    }

    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKey(KeyCode key) => GetKey(Name(key));
    public static bool GetKeyUp(KeyCode key) => heldBefore.Contains(Name(key)) && !GetKey(key);

    private static string Name(KeyCode key) => key.ToString().ToLowerInvariant();
}

/// <summary>
/// A settable field; in Unity deltaTime is read-only and set by the engine.
/// </summary>
public static class Time { public static float deltaTime; }

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}
