using UnityEngine;

/// <summary>
/// Values shared by every scene. All static, so they last across scene loads.
/// </summary>
public class GlobalParam : MonoBehaviour
{
  public enum STEP
  {
    NONE,
    TITLE,
    ONCETITLE,
    TURTREAL,
    GAMESTANDBY,
    GAME,
    GAMESTOP,
    GAMEOVER,
    GAMEEND,
    GAMECLEAR
  }

  // A fresh launch starts at NONE, so the title shows its tap screen.
  public static STEP nowStep = STEP.NONE;
  public static STEP nextStep = STEP.NONE;

  //言語 0日本語
  public static int langage;

  public static int haveGold;
  public static int getGold;
  public static int Score;
  public static int PlayerLV;
  public static int PlayerExp;
  public static int enemyNum;
  public static int combo_num;
  public static int combo_num_Fix;

  public static bool audioFlg;
  public static bool reTryFlg;
  public static bool TitleButtonFlg;
  public static bool NormalAttackEndFlg;
  public static bool SwapFlg;
  public static bool onActiveFlg;
  public static bool PuzzleStartFlg;
  public static bool PuzzuleActiveFlg;

  //攻撃 防御 HP
  public static int[] playerState = new int[3];
  //装備込み
  public static int[] FixState = new int[3];
  public static int[] HaveItem = new int[0];
  //0武器 1防具
  public static int[] eqierItem = new int[2];
  //火 氷 風 岩
  public static int[] magic_Level = new int[4] { 1, 1, 1, 1 };
  //火 氷 風 岩 回復
  public static int[] attackBlockNum = new int[5];
  public static float[] EXP = new float[5];
  public static int[] active_Index;

  /// <summary>
  /// One row a level from 0: attack, defence, HP, EXP to the next level.
  /// </summary>
  public static int[,] playerStateTable = StateTable(100);

  /// <summary>
  /// One row an enemy in order of appearance: HP, attack, element (-1 none, 0 fire, 1 ice, 2 wind,
  /// 3 rock), turns between attacks, gold, score, defence. The demon is third from last, the
  /// creator last.
  /// </summary>
  public static int[,] enemyParam = new int[,]{
    {60,15,-1,3,30,10,5},
    {100,18,0,3,50,20,8},
    {150,22,1,3,80,35,12},
    {220,26,2,3,120,50,16},
    {300,30,3,3,180,70,20},
    {400,35,0,2,250,100,25},
    {520,40,1,2,350,140,30},
    {660,46,2,2,500,200,36},
    {820,52,3,2,700,280,42},
    {1000,60,-1,2,1000,400,50},
    {1300,70,0,2,1500,600,60},
    {1800,80,-1,2,3000,1000,70}
  };

  static int[,] StateTable(int levels)
  {
    int[,] table = new int[levels, 4];
    for (int lv = 0; lv < levels; lv++)
    {
      table[lv, 0] = 30 + lv * 3;
      table[lv, 1] = 10 + lv * 2;
      table[lv, 2] = 200 + lv * 20;
      table[lv, 3] = 50 * (lv + 1);
    }
    return table;
  }
}

public class LANGAGE
{
  public const int JAPANESE = 0;
}
