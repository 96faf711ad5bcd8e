// Stand-in for NGUI's widgets: the fields the scripts set, no drawing (the host prints what a
// screen holds).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
  public Color color = new Color(1f, 1f, 1f);
  public int depth;
  public int width = 100;
  public int height = 100;
}

public class UILabel : UIWidget
{
  public string text = "";
  public int fontSize = 20;
  public Color effectColor;
  public Color gradientTop;
  public Color gradientBottom;
}

public class UIBasicSprite : UIWidget
{
  public enum Flip { Nothing, Horizontally }
}

public class UISprite : UIBasicSprite
{
  public string spriteName = "";
  public Flip flip;
}

public class UISpriteData
{
  public string name;
  public int width;
  public int height;
}

/// <summary>The sprites' names and sizes; the art itself is left out.</summary>
public class UIAtlas : MonoBehaviour
{
  public List<UISpriteData> spriteList = new List<UISpriteData>();
  public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIButton : MonoBehaviour
{
  public bool isEnabled = true;
  public string normalSprite = "";
}

public class UISlider : MonoBehaviour
{
  public float value;
}

public class TweenScale : MonoBehaviour
{
  public Vector3 from;
  public Vector3 to;
}

public class TweenPosition : MonoBehaviour { }

public class TweenAlpha : MonoBehaviour { }
