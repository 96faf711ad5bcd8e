using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns of the battle: the magic of the connected blocks, then the enemy's countdown and attack.
/// </summary>
public class BattleController : MonoBehaviour
{
  public UIAtlas atlas;
  public UISprite enemySprite;
  public EnergyBar enemyHP;
  public EnergyBar playerHP;
  public UILabel countDownLabel;
  // FireBall, IceBall, WindowBall, RockBall, in attackBlockNum's order.
  public GameObject[] magicBalls;
  public GameObject enemyTarget;
  public GameObject shotPoint;
  public SceneControl scene_control;
  // Share of the maximum HP that each heal block gives back.
  public float healRate = 0.05f;

  int countDown;
  bool attackFlg;
  // The enemy that the magic was cast at; a new one keeps its full countdown.
  int attackEnemyNum;
  List<GameObject> balls = new List<GameObject>();

  void Start()
  {
    GlobalParam.enemyNum = 0;
    ChoiceSprite();
  }

  void Update()
  {
    if (GlobalParam.nowStep != GlobalParam.STEP.GAME || !GlobalParam.NormalAttackEndFlg)
    {
      return;
    }

    if (!attackFlg)
    {
      attackFlg = true;
      attackEnemyNum = GlobalParam.enemyNum;
      GlobalParam.combo_num_Fix = GlobalParam.combo_num;
      for (int i = 0; i < magicBalls.Length; i++)
      {
        for (int j = 0; j < GlobalParam.attackBlockNum[i]; j++)
        {
          GameObject ball = Instantiate(magicBalls[i], shotPoint.transform.position, magicBalls[i].transform.rotation) as GameObject;
          ball.SendMessage("GetTarget", enemyTarget);
          balls.Add(ball);
        }
      }

      int heal = GlobalParam.attackBlockNum[(int)Block.COLOR_TYPE.HEAL];
      if (heal > 0)
      {
        playerHP.valueCurrent += (int)(playerHP.valueMax * healRate * heal);
        scene_control.playSe(SceneControl.SE.HEAL);
      }
      GlobalParam.attackBlockNum = new int[5];
    }
    // Every ball is gone once all of them compare equal to null.
    else if (balls.TrueForAll(b => b == null))
    {
      balls.Clear();
      attackFlg = false;
      if (attackEnemyNum == GlobalParam.enemyNum)
      {
        countDown--;
      }
      if (countDown <= 0)
      {
        EnemyAttack();
      }
      countDownLabel.text = countDown.ToString();
      GlobalParam.NormalAttackEndFlg = false;
    }
  }

  void EnemyAttack()
  {
    countDown = GlobalParam.enemyParam[GlobalParam.enemyNum, 3];
    int damage = Mathf.Max(GlobalParam.enemyParam[GlobalParam.enemyNum, 1] - GlobalParam.FixState[1], 1);
    playerHP.valueCurrent -= damage;
    scene_control.playSe(SceneControl.SE.PLAYERDAMAGE);
    if (playerHP.valueCurrent <= 0)
    {
      scene_control.playSe(SceneControl.SE.PLAYERDEAD);
      GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
    }
  }

  /// <summary>
  /// Shows enemy enemyNum: its sprite at three times its atlas size, its HP and its countdown.
  /// </summary>
  public void ChoiceSprite()
  {
    string num = GlobalParam.enemyNum.ToString();
    enemySprite.spriteName = num;
    enemySprite.height = atlas.GetSprite(num).height * 3;
    enemySprite.width = atlas.GetSprite(num).width * 3;

    enemyHP.valueMax = GlobalParam.enemyParam[GlobalParam.enemyNum, 0];
    enemyHP.valueCurrent = enemyHP.valueMax;

    countDown = GlobalParam.enemyParam[GlobalParam.enemyNum, 3];
    countDownLabel.text = countDown.ToString();
  }
}
