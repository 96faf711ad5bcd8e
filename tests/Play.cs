// Drives the host as a player would: a launch from a given save, then commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
  protected StringWriter output = new StringWriter();

  protected Play()
  {
    Console.SetOut(output);
    Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
  }

  /// <summary>Launches from a save holding these keys (an int or a string each).</summary>
  protected void Launch(params (string key, object value)[] saved)
  {
    PlayerPrefs.DeleteAll();
    foreach (var (key, value) in saved)
    {
      if (value is int i) PlayerPrefs.SetInt(key, i);
      else PlayerPrefs.SetString(key, (string)value);
    }
    PlayerPrefs.Save();
    Host.Launch();
  }

  protected void Run(params string[] commands)
  {
    foreach (string c in commands) Host.Command(c);
  }

  /// <summary>What the commands print.</summary>
  protected string Printed(params string[] commands)
  {
    int before = output.ToString().Length;
    Run(commands);
    return output.ToString().Substring(before);
  }

  protected static int Count(string text, string line)
  {
    return text.Split('\n').Count(l => l.Trim() == line);
  }

  protected static T Find<T>(string name) where T : class
  {
    return GameObject.Find(name).GetComponent<T>();
  }

  protected static string Text(string name)
  {
    return Find<UILabel>(name).text;
  }

  protected static bool Shown(string name)
  {
    return GameObject.Find(name) != null;
  }

  /// <summary>From the title menu into a running battle.</summary>
  protected void StartBattle(params (string key, object value)[] saved)
  {
    Launch(saved.Append(("trutreal", 1)).ToArray());
    Run("tap", "wait 0.6", "click StateController GameStart", "wait 2.6");
    Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
  }

  protected static StackBlockControl Board
  {
    get { return Find<SceneControl>("SceneControl").stack_control; }
  }

  /// <summary>Lays the board out by letters (F, I, W, R, H), one string a row.</summary>
  protected static void SetBoard(params string[] rows)
  {
    for (int y = 0; y < rows.Length; y++)
    {
      for (int x = 0; x < rows[y].Length; x++)
      {
        StackBlock block = Board.blocks[x, y];
        block.color_type = (Block.COLOR_TYPE)"FIWRH".IndexOf(rows[y][x]);
        block.GetComponent<MeshRenderer>().material = Block.materials[(int)block.color_type];
      }
    }
  }

  // No runs: each row steps through the four elements, each column alternates two.
  protected static readonly string[] Plain = { "FIWRFI", "WRFIWR", "FIWRFI", "WRFIWR", "FIWRFI" };

  // Dragging 2 1 to 2 0 makes F F F in row 0.
  protected static readonly string[] FireRun = { "FFWRFI", "WRFIWR", "FIWRFI", "WRFIWR", "FIWRFI" };

  /// <summary>Sets the enemy in front, as the battle does when the one before it falls.</summary>
  protected static void Face(int enemy, int hp)
  {
    GlobalParam.enemyNum = enemy;
    Find<BattleController>("BattleController").ChoiceSprite();
    Find<EnergyBar>("EnemyHP").valueCurrent = hp;
  }
}
