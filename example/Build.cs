// Small builders for the scene objects: blank placeholder art, named as the scripts expect.
using UnityEngine;

public static partial class Host
{
  /// <summary>
  /// Tag and active state are set before parenting. A null parent leaves the object at the root,
  /// and Engine.Load destroys every root that is not in its kept set when the next scene loads.
  /// </summary>
  static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
  {
    GameObject g = new GameObject(name);
    g.tag = tag;
    g.SetActive(active);
    if (parent != null) g.transform.parent = parent.transform;
    return g;
  }

  static UILabel Label(string name, GameObject parent, string text, bool active = true)
  {
    UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
    label.text = text;
    return label;
  }

  static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
  {
    UISprite sprite = Obj(name, parent, active).AddComponent<UISprite>();
    sprite.spriteName = spriteName;
    return sprite;
  }

  /// <summary>A button with its caption in a child label.</summary>
  static UILabel Button(string name, GameObject parent, string text, bool active = true)
  {
    // Returns the caption label, not the button; callers that need the button object take
    // label.transform.parent.gameObject.
    GameObject g = Obj(name, parent, active);
    g.AddComponent<UIButton>();
    return Label(name + "Label", g, text);
  }

  static T With<T>(GameObject g) where T : Component, new()
  {
    return g.AddComponent<T>();
  }

  static AudioClip Clip(string name)
  {
    // Only the name is set, and Show reports an AudioSource by this name.
    return new AudioClip { name = name };
  }

  static UIAtlas Atlas(string name, int size, params string[] sprites)
  {
    UIAtlas atlas = With<UIAtlas>(Obj(name));
    // Every sprite gets the same square size; for example, Atlas("EnemyAtlas", 64, ...) makes each
    // entry 64 by 64.
    foreach (string s in sprites) atlas.spriteList.Add(new UISpriteData { name = s, width = size, height = size });
    return atlas;
  }

  static Vector3 At(float x, float y, float z = 0f)
  {
    return new Vector3(x, y, z);
  }
}
