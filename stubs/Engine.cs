// Stand-in for the Unity engine's frame loop, scene loading and trigger physics, with the static
// services the scripts call (Time, Application, Input, PlayerPrefs, Debug, Random). Engine is the
// host's side: it registers scene builders, launches, taps and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static HashSet<GameObject> kept = new HashSet<GameObject>();
    internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
    internal static string levelToLoad;
    internal static bool tap;

    /// <summary>The host's builder for each scene, run when that scene loads.</summary>
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static string scene { get; private set; }

    /// <summary>Active scene objects, in creation order.</summary>
    public static IEnumerable<GameObject> Objects
    {
      get { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray(); }
    }

    /// <summary>A fresh launch: empty scene, time 0, the saved PlayerPrefs, then the first scene.</summary>
    public static void Launch(string firstScene)
    {
      objects.Clear(); kept.Clear(); invokes.Clear(); destroys.Clear(); touching.Clear();
      Time.time = 0f;
      Time.timeScale = 1f;
      // Seeded with 1 on every launch, so runs repeat exactly; Unity seeds its generator
      // differently on each start.
      Random.generator = new System.Random(1);
      PlayerPrefs.Load();
      Load(firstScene);
    }

    /// <summary>Takes the object and its children out of the scene, as a prefab.</summary>
    public static GameObject Prefab(GameObject root)
    {
      objects.Remove(root);
      foreach (Transform child in root.transform.children) Prefab(child.gameObject);
      return root;
    }

    public static void Frame(bool tapped = false)
    {
      tap = tapped;
      // Every frame advances by timeScale / 60, whatever Application.targetFrameRate says; Unity's
      // deltaTime is the measured time of the last frame.
      Time.time += Time.deltaTime;
      MonoBehaviour[] behaviours = StartAll();
      foreach (MonoBehaviour b in behaviours)
      {
        if (Live(b) && b.enabled && b.started) Call(b, "Update", null);
      }
      foreach (var inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
      {
        invokes.Remove(inv);
        if (!inv.target.destroyed) Call(inv.target, inv.method, null);
      }
      // Triggers here run after Update and Invoke; in Unity, physics and OnTriggerEnter come
      // before Update in a frame.
      Physics();
      foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
      {
        destroys.Remove(d);
        DestroyNow(d.target);
      }
      tap = false;
      if (levelToLoad != null)
      {
        Load(levelToLoad);
        StartAll();
      }
    }

    /// <summary>Awake and Start of each behaviour on an active object that has not had them yet, then
    /// each new AudioSource's play on awake.</summary>
    static MonoBehaviour[] StartAll()
    {
      MonoBehaviour[] behaviours = objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
      foreach (MonoBehaviour b in behaviours)
      {
        if (!Live(b)) continue;
        if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
        if (!b.started && b.enabled) { b.started = true; Call(b, "Start", null); }
      }
      foreach (AudioSource s in objects.SelectMany(g => g.GetComponents<AudioSource>()).Where(s => Live(s) && s.enabled && !s.awoken))
      {
        s.awoken = true;
        if (s.playOnAwake && s.clip != null) s.Play();
      }
      return behaviours;
    }

    static bool Live(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy; }

    static void Load(string name)
    {
      levelToLoad = null;
      foreach (GameObject g in objects.ToArray())
      {
        if (g.transform.parent == null && !kept.Contains(g)) DestroyNow(g);
      }
      scene = name;
      scenes[name]();
    }

    static void Physics()
    {
      foreach (Rigidbody body in objects.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && Live(r)).ToArray())
      {
        // Bodies move only by their velocity, with no gravity; a Unity Rigidbody falls under
        // gravity by default.
        body.transform.position += body.velocity * Time.deltaTime;
      }
      SphereCollider[] colliders = objects.SelectMany(g => g.GetComponents<SphereCollider>()).Where(Live).ToArray();
      HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < colliders.Length; i++)
      {
        for (int j = i + 1; j < colliders.Length; j++)
        {
          SphereCollider a = colliders[i], b = colliders[j];
          // Only sphere pairs with a Rigidbody are tested, and any overlap counts as a trigger.
          // Unity calls OnTriggerEnter only when one collider is a trigger, and it scales the
          // radius with the object's scale.
          if (a.rigidbody == null && b.rigidbody == null) continue;
          if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
          now.Add((a, b));
          if (touching.Contains((a, b))) continue;
          Trigger(a.gameObject, b);
          Trigger(b.gameObject, a);
        }
      }
      touching = now;
    }

    static void Trigger(GameObject g, Collider other)
    {
      foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
      {
        if (!b.destroyed) Call(b, "OnTriggerEnter", other);
      }
    }

    static void DestroyNow(Object target)
    {
      if (target is GameObject g)
      {
        if (g.destroyed) return;
        g.transform.parent = null;
        Remove(g);
      }
      else if (target is Component c)
      {
        c.destroyed = true;
        c.gameObject.components.Remove(c);
      }
    }

    static void Remove(GameObject g)
    {
      g.destroyed = true;
      objects.Remove(g);
      foreach (Component c in g.components) c.destroyed = true;
      foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
    }

    internal static GameObject Root(Object target)
    {
      Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
      while (t.parent != null) t = t.parent;
      return t.gameObject;
    }

    /// <summary>Calls a method by name, whatever its access; false when the object has none.</summary>
    internal static bool Call(MonoBehaviour b, string method, object value)
    {
      MethodInfo found = null;
      for (Type t = b.GetType(); t != null && found == null; t = t.BaseType)
      {
        MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).ToArray();
        found = named.FirstOrDefault(m => value != null || m.GetParameters().Length == 0) ?? named.FirstOrDefault();
      }
      if (found == null) return false;
      object[] args = found.GetParameters().Length == 0 ? null : new[] { value };
      try
      {
        found.Invoke(b, args);
      }
      catch (TargetInvocationException e)
      {
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
      }
      return true;
    }

    /// <summary>Instantiate: copies the object with its components and children, names the copy
    /// "NAME(Clone)" and points its references to the original's own parts at their copies.</summary>
    internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
    {
      GameObject source = original as GameObject ?? ((Component)original).gameObject;
      Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
      GameObject copy = CopyTree(source, map);
      copy.name = source.name + "(Clone)";
      if (position.HasValue) copy.transform.position = position.Value;
      if (rotation.HasValue) copy.transform.rotation = rotation.Value;
      foreach (Object made in map.Values)
      {
        if (!(made is Component c) || c is Transform) continue;
        for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
        {
          foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            object v = f.GetValue(c);
            if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            if (v is Array a)
            {
              Array fresh = (Array)a.Clone();
              for (int i = 0; i < fresh.Length; i++)
              {
                if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) fresh.SetValue(m, i);
              }
              f.SetValue(c, fresh);
            }
          }
        }
      }
      return map[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
    {
      GameObject copy = new GameObject(source.name, true);
      copy.tag = source.tag;
      copy.SetActive(source.activeSelf);
      map[source] = copy;
      objects.Add(copy);
      foreach (Component c in source.components)
      {
        Component made = c.Clone();
        made.gameObject = copy;
        if (made is MonoBehaviour b) { b.awoken = false; b.started = false; }
        if (made is Transform t) { t.children = new List<Transform>(); copy.transform = t; }
        copy.components.Add(made);
        map[c] = made;
      }
      foreach (Transform child in source.transform.children)
      {
        GameObject childCopy = CopyTree(child.gameObject, map);
        childCopy.transform.parent = null;
        ((Transform)map[child]).parent = copy.transform;
      }
      return copy;
    }
  }

  public static class Time
  {
    public static float timeScale = 1f;
    public static float deltaTime { get { return timeScale / 60f; } }
    public static float time { get; internal set; }
  }

  public enum SystemLanguage { English, Japanese }

  public static class Application
  {
    public static int targetFrameRate = 60;
    public static SystemLanguage systemLanguage
    {
      get
      {
        // Japanese when LANG starts with ja, English otherwise; Unity reports the device's
        // language from a much longer list.
        string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
        return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
      }
    }
    public static void LoadLevel(string name) { Engine.levelToLoad = name; }
  }

  public static class Input
  {
    public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tap; }
    /// <summary>
    /// True only on a tapped frame, the same as GetMouseButtonDown; Unity's GetMouseButton stays
    /// true while the button is held.
    /// </summary>
    public static bool GetMouseButton(int button) { return button == 0 && Engine.tap; }
  }

  public static class Debug
  {
    public static void Log(object message) { Console.Error.WriteLine(message); }
    public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
  }

  public static class Random
  {
    internal static System.Random generator = new System.Random(1);
    /// <summary>
    /// Never returns max; Unity's float Range can return max itself.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    public static int Range(int min, int max) { return generator.Next(min, max); }
  }

  /// <summary>Kept in memory; Save writes them to PlayerPrefs.txt in the working directory, which
  /// the next launch reads.</summary>
  public static class PlayerPrefs
  {
    const string File = "PlayerPrefs.txt";
    static Dictionary<string, object> values = new Dictionary<string, object>();

    public static void Load()
    {
      values.Clear();
      if (!System.IO.File.Exists(File)) return;
      foreach (string line in System.IO.File.ReadAllLines(File))
      {
        string[] p = line.Split('\t');
        values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
      }
    }
    public static void Save()
    {
      System.IO.File.WriteAllLines(File, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : "s") + "\t" + v.Value));
    }
    public static bool HasKey(string key) { return values.ContainsKey(key); }
    public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
    public static void SetString(string key, string value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
  }
}
