// The host's part that Unity plays on a phone: builds the scenes and passes the player's commands
// (tap, wait, click, drag, show) to the game from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
  /// <summary>
  /// Commands run one per line until standard input ends. PlayerPrefs are written only after that,
  /// so the next run's Launch reads them back.
  /// </summary>
  public static void Main()
  {
    Launch();
    string line;
    while ((line = Console.ReadLine()) != null)
    {
      Command(line);
    }
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Values of GlobalParam's public static fields, taken on the first Launch before any play has
  /// changed them.
  /// </summary>
  static Dictionary<FieldInfo, object> fresh;

  /// <summary>A fresh launch: the game's shared values as a new process has them, then TitleScene.</summary>
  public static void Launch()
  {
    FieldInfo[] shared = typeof(GlobalParam).GetFields(BindingFlags.Static | BindingFlags.Public);
    if (fresh == null) fresh = shared.ToDictionary(f => f, f => f.GetValue(null));
    // Arrays are restored as clones, so changes during play never reach the snapshot; other values
    // are put back as stored.
    foreach (FieldInfo f in shared) f.SetValue(null, (fresh[f] as Array)?.Clone() ?? fresh[f]);
    Engine.scenes["TitleScene"] = TitleScene;
    Engine.scenes["TutorealScene"] = TutorealScene;
    Engine.scenes["GameScene"] = GameScene;
    Engine.Launch("TitleScene");
    // One frame, so every scene behaviour has had Awake and Start before the first command.
    Engine.Frame();
  }

  public static void Command(string line)
  {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) return;
    float seconds;
    switch (words[0])
    {
      case "tap" when words.Length == 1:
        Engine.Frame(true);
        break;
      case "wait" when words.Length == 2 && float.TryParse(words[1], out seconds):
        // Steps 60 frames per second: "wait 1.5" steps 90 frames, and a negative time steps none.
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++) Engine.Frame();
        break;
      case "click" when words.Length == 3:
        Click(words[1], words[2]);
        break;
      // Needs x y pairs, so an odd word count. A word that is not an integer becomes -1, which
      // Drag rejects.
      case "drag" when words.Length >= 3 && words.Length % 2 == 1:
        Drag(words.Skip(1).Select(w => int.TryParse(w, out int n) ? n : -1).ToArray());
        break;
      case "show" when words.Length == 1:
        Show();
        break;
      default:
        Console.WriteLine("unknown command: " + line);
        break;
    }
  }

  static void Click(string target, string method)
  {
    string[] parts = target.Split('#');
    // "Name#2" picks the second active object with that name in creation order. No number means
    // the first, and #0 also gives the first, since Skip(-1) skips nothing.
    int nth = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n : 1;
    GameObject obj = Engine.Objects.Where(g => g.name == parts[0]).Skip(nth - 1).FirstOrDefault();
    if (obj == null)
    {
      Console.WriteLine("no object " + target);
      return;
    }
    const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    // Reports a misspelled method instead of sending it.
    if (!obj.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(method, any) != null))
    {
      Console.WriteLine("no method " + method + " on " + target);
      return;
    }
    UIButton button = obj.GetComponentInChildren<UIButton>();
    // A disabled UIButton on the object or on a child blocks the click.
    if (button != null && !button.isEnabled)
    {
      Console.WriteLine(target + " is disabled");
      return;
    }
    obj.SendMessage(method);
    Engine.Frame();
  }

  static void Drag(int[] cells)
  {
    SceneControl board = Engine.Objects.Select(g => g.GetComponent<SceneControl>()).FirstOrDefault(s => s != null);
    List<StackBlock> path = new List<StackBlock>();
    // Every cell is checked before any event is sent, so one bad pair sends nothing.
    for (int i = 0; i < cells.Length; i += 2)
    {
      if (board == null || cells[i] < 0 || cells[i] >= StackBlockControl.BLOCK_NUM_X || cells[i + 1] < 0 || cells[i + 1] >= StackBlockControl.BLOCK_NUM_Y)
      {
        Console.WriteLine("no block " + cells[i] + " " + cells[i + 1]);
        return;
      }
      path.Add(board.stack_control.blocks[cells[i], cells[i + 1]]);
    }
    // Press on the first block, then enter each later block with a frame after each. The release
    // also goes to the first block, where the press began.
    path[0].SendMessage("OnMouseDown");
    Engine.Frame();
    foreach (StackBlock block in path.Skip(1))
    {
      block.SendMessage("OnMouseEnter");
      Engine.Frame();
    }
    path[0].SendMessage("OnMouseUp");
    Engine.Frame();
  }

  static void Show()
  {
    Console.WriteLine("scene " + Engine.scene + ", step " + GlobalParam.nowStep);
    foreach (GameObject g in Engine.Objects)
    {
      string path = g.name;
      // Builds the full parent path, for example Combo/ComboLabel.
      for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
      foreach (Component c in g.GetComponents<Component>())
      {
        // Disabled behaviours are left out of the listing.
        if (c is Behaviour b && !b.enabled) continue;
        string shown = c switch
        {
          UILabel label => "label " + path + ": " + label.text.Replace("\n", " "),
          UISprite sprite => "sprite " + path + ": " + sprite.spriteName,
          UIButton button => "button " + path + ": " + (button.isEnabled ? "on" : "off") + (button.normalSprite == "" ? "" : " " + button.normalSprite),
          EnergyBar bar => "bar " + path + ": " + bar.valueCurrent + "/" + bar.valueMax,
          UISlider slider => "slider " + path + ": " + slider.value.ToString("0.00"),
          AudioSource audio when audio.clip != null => "audio " + path + ": " + audio.clip.name + (audio.isPlaying ? " playing" : " stopped") + (audio.mute ? " muted" : ""),
          _ => null
        };
        if (shown != null) Console.WriteLine(shown);
      }
      StackBlockControl board = g.GetComponent<SceneControl>()?.stack_control;
      for (int y = 0; board?.blocks != null && y < StackBlockControl.BLOCK_NUM_Y; y++)
      {
        // One row per y, with each block shown by the first letter of its color name, x from 0 up.
        Console.WriteLine("board " + y + ": " + string.Concat(Enumerable.Range(0, StackBlockControl.BLOCK_NUM_X).Select(x => board.blocks[x, y].color_type.ToString()[0])));
      }
    }
  }
}
