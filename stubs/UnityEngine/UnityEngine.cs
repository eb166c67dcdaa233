// Stand-in for the Unity engine, which can't be had here: only the members this project's scripts
// call, and Host, through which the program playing Unity's part runs frames and presses input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
}

public class Sprite : Object { }
public class AudioClip : Object { }

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Inactive children are searched too, unlike Unity, whose GetComponentInChildren without
    /// arguments skips components on inactive objects.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        for (int i = 0; found == null && i < transform.childCount; i++)
        {
            found = transform.GetChild(i).GetComponentInChildren<T>();
        }
        return found;
    }
}

public class Transform : Component
{
    private readonly List<Transform> children = new();
    private Transform parentTransform;
    public Vector3 localScale = new Vector3(1, 1, 1);
    /// <summary>
    /// Position is a plain field, not derived from parents, so moving a parent leaves children in
    /// place, unlike Unity, where position is world space.
    /// </summary>
    public Vector3 position;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            (parentTransform = value)?.children.Add(this);
        }
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class MonoBehaviour : Component
{
    internal bool awake, started;
    public static void print(object message) => Console.WriteLine(message);
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color;
    public int sortingOrder;
}

/// <summary>
/// Sound is a device: playing a clip prints its name.
/// </summary>
public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
}

public record struct Color(float r, float g, float b);
/// <summary>
/// Equality here is exact, unlike Unity's Vector3 ==, which treats nearly equal vectors as equal.
/// </summary>
public record struct Vector3(float x, float y, float z);

public static class Mathf
{
    public static float Abs(float value) => Math.Abs(value);
}

public static class Random
{
    public static float Range(float min, float max) =>
        min + (max - min) * System.Random.Shared.Next(int.MaxValue) / (int.MaxValue - 1f);
}

public enum KeyCode { Alpha1 = 49, Alpha2, Alpha3, Alpha4 }

public static class Input
{
    internal static readonly Dictionary<string, float> buttons = new();
    internal static readonly HashSet<KeyCode> keys = new();
    /// <summary>
    /// Any name is accepted and an unpressed one gives false or 0, unlike Unity, which throws for
    /// names not set up in its input settings.
    /// </summary>
    public static bool GetButtonDown(string buttonName) => buttons.ContainsKey(buttonName);
    public static float GetAxisRaw(string axisName) => buttons.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public class SerializeField : Attribute { }
public class SpaceAttribute : Attribute { }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public static class Host
{
    internal static readonly List<GameObject> objects = new();
    private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Forgets the last scene's objects, and its input in an empty frame.
    /// </summary>
    public static void NewScene()
    {
        objects.Clear();
        Frame();
    }

    /// <summary>
    /// Down, with this raw axis, for the next frame only.
    /// </summary>
    public static void PressButton(string buttonName, float axis) => Input.buttons[buttonName] = axis;

    public static void PressKey(KeyCode key) => Input.keys.Add(key);

    /// <summary>
    /// Awake once on each behaviour of an active object, then Start once, then Update while
    /// its object is active.
    /// </summary>
    public static void Frame()
    {
        MonoBehaviour[] all = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        Call(all.Where(b => !b.awake), "Awake", b => b.awake = true);
        Call(all.Where(b => b.awake && !b.started), "Start", b => b.started = true);
        Call(all.Where(b => b.started), "Update", b => { });
        Input.buttons.Clear();
        Input.keys.Clear();
    }

    private static void Call(IEnumerable<MonoBehaviour> behaviours, string method, Action<MonoBehaviour> mark)
    {
        foreach (MonoBehaviour b in behaviours.ToArray().Where(b => b.gameObject.activeInHierarchy))
        {
            mark(b);
            MethodInfo info = null;
            for (Type type = b.GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                info = type.GetMethod(method, Declared);
            }
            info?.Invoke(b, null);
        }
    }
}
