// Plain stand-in for the Unity engine (no renderer): the scene's objects and the player loop over them.
using System.Buffers.Binary;
using System.Collections;
using System.Reflection;
using System.Text;

namespace UnityEngine;

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);
public record struct Rect(float x, float y, float width, float height);

public class GameObject
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<MonoBehaviour> components = new();
    public Transform transform { get; } = new();
    public bool activeSelf { get; private set; } = true;
    public GameObject() => scene.Add(this);
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        component.Send("Awake");
        return component;
    }
}

public class Transform
{
    public Vector3 eulerAngles { get; private set; }
    public void Rotate(Vector3 eulers) => eulerAngles = new(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
}

public class MonoBehaviour
{
    const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    readonly List<IEnumerator> coroutines = new();
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    /// <summary>
    /// Components on inactive objects are found too in this stub, unlike Unity, whose
    /// FindObjectsOfType skips inactive objects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => GameObject.scene.SelectMany(g => g.components).OfType<T>().ToArray();
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static void DontDestroyOnLoad(object target) { } // one scene: nothing unloads
    /// <summary>
    /// Removal from the scene list is immediate here, whereas Unity delays destruction until after
    /// the current frame's update loop; the object stays reachable through any reference held to
    /// it.
    /// </summary>
    public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add(routine);
    }
    public void StartCoroutine(string methodName, object value) =>
        StartCoroutine((IEnumerator)GetType().GetMethod(methodName, any).Invoke(this, new[] { value }));
    internal void Send(string message) => GetType().GetMethod(message, any)?.Invoke(this, null);
    internal void Resume()
    {
        foreach (var routine in coroutines.ToArray())
            if (routine.Current is not WWW { isDone: false } && !routine.MoveNext()) coroutines.Remove(routine);
    }
}

// As in Unity, on active objects: Start before the first Update, then Update, then coroutines.
public static class Player
{
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var behaviours = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToArray();
        foreach (var behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (var behaviour in behaviours) behaviour.Send("Update");
        foreach (var behaviour in behaviours) behaviour.Resume();
    }
    // Frames at about 60 a second until done() or the seconds pass.
    public static void Play(double seconds, Func<bool> done)
    {
        for (var end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(16)) Frame(1 / 60f);
    }
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url); // no browser here
}

// Kept in files, from run to run.
public static class PlayerPrefs
{
    static string Stored(string key) => Path.Combine(AppContext.BaseDirectory, key + ".pref");
    public static int GetInt(string key, int defaultValue) =>
        File.Exists(Stored(key)) ? int.Parse(File.ReadAllText(Stored(key))) : defaultValue;
    public static void SetInt(string key, int value) => File.WriteAllText(Stored(key), value.ToString());
}

public class WWW : HttpClient
{
    readonly Task<byte[]> download;
    public WWW(string url) => download = GetByteArrayAsync(url);
    public bool isDone => download.IsCompleted;
    public string error => download.Exception?.InnerException.Message;
    public string text => Encoding.UTF8.GetString(download.Result);
    public Texture2D texture => new(download.Result);
}

// Only the size, from the PNG header.
public class Texture2D(byte[] png)
{
    public int width { get; } = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
    public int height { get; } = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
}

public record Sprite(Rect rect)
{
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new(rect);
}
