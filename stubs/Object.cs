// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members the game's scripts and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Object
  {
    internal bool destroyed;
    string objName = "";
    public virtual string name { get { return objName; } set { objName = value; } }

    static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
    public static bool operator ==(Object a, Object b)
    {
      if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
      return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return o is Object other ? this == other : IsNull(this) && o == null; }
    public override int GetHashCode() { return base.GetHashCode(); }
    public override string ToString() { return name; }

    public static Object Instantiate(Object original) { return Engine.Copy(original, null, null); }
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      return Engine.Copy(original, position, rotation);
    }
    public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add((obj, Time.time + t)); }
    public static void DontDestroyOnLoad(Object target) { Engine.kept.Add(Engine.Root(target)); }
  }

  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; internal set; }
    public GameObject gameObject { get { return this; } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

    public GameObject(string name = "New Game Object")
    {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    internal GameObject(string name, bool copy) { this.name = name; }

    public bool activeInHierarchy
    {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }
    /// <summary>
    /// Only the flag changes in this stub; Unity's SetActive also calls OnEnable or OnDisable on
    /// the object's scripts.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new()
    {
      T c = new T();
      c.gameObject = this;
      components.Add(c);
      return c;
    }
    public T GetComponent<T>() where T : class
    {
      foreach (Component c in components) if (c is T t && !c.destroyed) return t;
      return null;
    }
    public T[] GetComponents<T>() where T : class
    {
      List<T> found = new List<T>();
      foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
      return found.ToArray();
    }
    /// <summary>
    /// Inactive children are searched here too, while Unity's GetComponentInChildren without
    /// arguments returns only components on active GameObjects.
    /// </summary>
    public T GetComponentInChildren<T>() where T : class
    {
      T own = GetComponent<T>();
      if (own != null) return own;
      foreach (Transform child in transform.children)
      {
        T found = child.gameObject.GetComponentInChildren<T>();
        if (found != null) return found;
      }
      return null;
    }

    /// <summary>Calls the method, whatever its access, on every MonoBehaviour of this object.</summary>
    public void SendMessage(string methodName, object value = null)
    {
      bool received = false;
      foreach (Component c in components.ToArray())
      {
        if (c is MonoBehaviour b && !b.destroyed) received |= Engine.Call(b, methodName, value);
      }
      if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
    }

    static IEnumerable<GameObject> Active()
    {
      foreach (GameObject g in Engine.objects.ToArray()) if (!g.destroyed && g.activeInHierarchy) yield return g;
    }
    /// <summary>
    /// Only whole names match in this stub; Unity's Find also accepts a path through the hierarchy
    /// separated by slashes.
    /// </summary>
    public static GameObject Find(string name)
    {
      foreach (GameObject g in Active()) if (g.name == name) return g;
      return null;
    }
    public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    public static GameObject FindGameObjectWithTag(string tag)
    {
      GameObject[] all = FindGameObjectsWithTag(tag);
      return all.Length > 0 ? all[0] : null;
    }
    /// <summary>
    /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      List<GameObject> found = new List<GameObject>();
      foreach (GameObject g in Active()) if (g.tag == tag) found.Add(g);
      return found.ToArray();
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
    public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    internal Component Clone() { return (Component)MemberwiseClone(); }
  }

  public class Transform : Component
  {
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 position;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public Quaternion rotation = Quaternion.identity;

    public Transform parent
    {
      get { return parentTransform; }
      set
      {
        if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
        parentTransform = value;
        if (!ReferenceEquals(value, null)) value.children.Add(this);
      }
    }
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
    public Vector3 forward
    {
      get
      {
        Vector3 e = rotation.eulerAngles * Mathf.Deg2Rad;
        return new Vector3(MathF.Sin(e.y) * MathF.Cos(e.x), -MathF.Sin(e.x), MathF.Cos(e.y) * MathF.Cos(e.x));
      }
    }
  }

  public class Behaviour : Component
  {
    /// <summary>
    /// A plain field in this stub; in Unity enabled is a property whose change calls OnEnable or
    /// OnDisable.
    /// </summary>
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken, started;
    public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
  }
}
