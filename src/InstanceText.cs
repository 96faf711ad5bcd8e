/*
 * Handles damage for each hit during the GAME step. InstanceTextObj spawns a damage label near
 * this object in the element's colours. ShowDamage computes damage against the current enemy row,
 * subtracts it from the energy bar and sizes the label by amount. Update later shows a running
 * total once hits pause. When the bar is empty, Update either requests the clear step on the last
 * enemy or advances to the next enemy through DeadEnemy and BattleController.
 */
using UnityEngine;

public class InstanceText : MonoBehaviour
{
  public GameObject text;
  public EnergyBar enemyHP;


  UILabel damageText;
  public UILabel totalDamage;

  Vector3 defoltPos;

  float totalDamageTime = 0.5f;
  float totalDamageAddTime;

  public int defaltFontSize;
  public int defaltDesp;

  Vector3 defoltEnemyPos;


  public GameObject damageTextParent;

  public Color[] exAttackColorTop;
  public Color[] exAttackColorButtom;
  public Color[] exAttackColorEffect;

  /// <summary>
  /// Maps an enemy's element in column 2 to the element that deals double damage: 0 to 1, 1 to 2, 2
  /// to 3 and 3 to 0.
  /// </summary>
  int[] enemyStrong = {1,2,3,0};

  public Animation totalDamageAnimation;

  int TotalDamage;
  bool hitFlg;

  bool deadFlg;

  /// <summary>
  /// The 0.01 s wait delays the enemy change by about one frame after the killing hit.
  /// </summary>
  float deadTime=0.01f;
  float deadAddTime;

  public GameObject deadEnemyTexture;

  public BattleController butlecontroller;

  public SceneControl scene_control;

  void Start()
  {
    defoltPos = transform.position;
  }

  void Update()
  {
    if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
    {
      if (hitFlg)
      {
        totalDamageAddTime += Time.deltaTime;
        // Every hit resets totalDamageAddTime, so the total shows only after 0.5 s without hits,
        // and TotalDamage then restarts from 0.
        if (totalDamageAddTime > totalDamageTime)
        {
          totalDamage.gameObject.SetActive(true);
          totalDamageAnimation.Stop();
          totalDamageAnimation.Play();
          totalDamage.text = "Total\n" + TotalDamage.ToString();
          TotalDamage = 0;
          Invoke("HideTotalDamage", 1.5f);
          hitFlg = false;
        }
      }

      if (deadFlg)
      {
        deadAddTime += Time.deltaTime;

        int lastEnemyNum = 0;
        // With a Clear key the last enemy is the final row, otherwise the third row from the end:
        // with 10 rows, enemy 9 or enemy 7.
        if (PlayerPrefs.HasKey("Clear"))
        {
          lastEnemyNum = GlobalParam.enemyParam.GetLength(0) - 1;
        }
        else
        {
          lastEnemyNum = GlobalParam.enemyParam.GetLength(0) - 3;
        }

        // Beating the last enemy requests GAMECLEAR through nextStep instead of changing enemies,
        // and skips the deadTime wait.
        if (GlobalParam.enemyNum == lastEnemyNum)
        {
          GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
          GlobalParam.enemyNum++;
          deadEnemyTexture.SetActive(true);
          deadEnemyTexture.SendMessage("ChoiceSprite");
          scene_control.playSe(SceneControl.SE.CLEAR);
        }
        else if (deadAddTime > deadTime)
        {
          enemyChange();
          deadAddTime = 0;
          deadFlg = false;
        }
      }
    }
  }

  void HideTotalDamage()
  {
    totalDamage.gameObject.SetActive(false);
  }

  public void InstanceTextObj(int num)
  {
    //ダメージ生成
    GameObject t = Instantiate(text) as GameObject;
    //ダメージテキストのグラデーション調整
    t.GetComponent<UILabel>().gradientTop = exAttackColorTop[num];
    t.GetComponent<UILabel>().gradientBottom = exAttackColorButtom[num];
    t.GetComponent<UILabel>().effectColor = exAttackColorEffect[num];
    //座標調整
    float x = Random.Range(-0.1f, 0.1f);
    float y = Random.Range(-0.1f, 0.1f);
    float z = Random.Range(-0.1f, 0.1f);

    t.transform.position = new Vector3(defoltPos.x + x, defoltPos.y + y, defoltPos.z + z);
    t.transform.parent = damageTextParent.transform;

    damageText = t.GetComponent<UILabel>();
    ShowDamage(num);

    // Zeroing combo_num after the damage has used combo_num_Fix makes GUIControoler restart and
    // then hide its counter.
    GlobalParam.combo_num = 0;
  }

  void ShowDamage(int i)
  {
    if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
    {
      hitFlg = true;

      int damage = 0;

      int combo_num_Cap = GlobalParam.combo_num_Fix;

      // Any combo_num_Fix above 45 counts as 45.
      if (GlobalParam.combo_num_Fix > 45)
      {
        combo_num_Cap = 45;
      }

      float rngDamage = Random.Range(0.9f, 1.1f);

      // With A as FixState[0], D as column 6 of the row, L as the magic level, C as the capped
      // combo and r between 0.9 and 1.1, damage is A/(D+A)*A + (0.4*L*A - 0.25*C)*r, truncated.
      // For example, A = 100, D = 100, L = 1, C = 0 and r = 1 give 50 + 40 = 90.
      damage = (int)((GlobalParam.FixState[0] / ((float)GlobalParam.enemyParam[GlobalParam.enemyNum,6] + (float)GlobalParam.FixState[0])) * GlobalParam.FixState[0] +
        (0.4f * GlobalParam.magic_Level[i] * GlobalParam.FixState[0] - 0.25f * combo_num_Cap) * rngDamage);

      // Hitting with the enemy's own element divides damage by 3, so 90 becomes 30. A column 2
      // value of -1 skips the weakness lookup.
      if (GlobalParam.enemyParam[GlobalParam.enemyNum,2] == i)
      {
        damage = damage / 3;
      }
      else if (GlobalParam.enemyParam[GlobalParam.enemyNum,2] != -1)
      {
        if (i == enemyStrong[GlobalParam.enemyParam[GlobalParam.enemyNum,2]])
        {
          damage = damage * 2;
        }
      }

      // The bar may go below zero, and any value at or under 0 marks the enemy dead and restarts
      // the death delay.
      enemyHP.valueCurrent -= damage;

      if (enemyHP.valueCurrent <= 0)
      {
        deadFlg = true;
        deadAddTime = 0;
      }
      TotalDamage += damage;
      totalDamageAddTime = 0;
      //テキストの大きさ決め
      if (damage < 100)
      {
        damageText.fontSize = defaltFontSize;
      }
      else if (damage < 1000)
      {
        damageText.fontSize = (int)(defaltFontSize * 1.2);
        damageText.depth += 1;
      }
      else if (damage >= 1000)
      {
        damageText.fontSize = (int)(defaltFontSize * 1.5);
        damageText.depth += 2;
      }
      damageText.text = damage.ToString();
    }
  }

  void enemyChange()
  {
    // enemyNum moves on before both ChoiceSprite calls, because DeadEnemy shows the defeated enemy
    // at enemyNum - 1.
    GlobalParam.enemyNum++;
    deadEnemyTexture.SetActive(true);
    deadEnemyTexture.SendMessage("ChoiceSprite");
    butlecontroller.ChoiceSprite();
  }
}
