/*
 * Plays an enemy's defeat. InstanceText sends ChoiceSprite after it has already advanced enemyNum.
 * ChoiceSprite moves this object onto the enemy sprite and fires the death effect, a long burst
 * after the final row. It adds that enemy's gold and score to the globals, scatters coins whose
 * count and size follow the gold, shows the defeated enemy's atlas sprite at triple size, and
 * hides itself one second later.
 */
using UnityEngine;

public class DeadEnemy : MonoBehaviour
{
  public UIAtlas atlas;
  public UISprite deadEnemySprite;
  public GameObject defoltEnemySprite;
  public GameObject deadEff;
  public GameObject enemyTarget;
  public GameObject Gold;

  public SceneControl scene_control;

  float scale;
  void ChoiceSprite()
  {
    gameObject.transform.position = defoltEnemySprite.transform.position;

    // enemyNum was already incremented, so it equals the row count only after the final row is
    // beaten. The burst is 13 effects over 3.2 s, with gaps widening from 0.15 s to 0.6 s.
    if (GlobalParam.enemyNum == GlobalParam.enemyParam.GetLength(0))
    {
      DeafEffPlay();
      Invoke("DeafEffPlay", 0.15f);
      Invoke("DeafEffPlay", 0.3f);
      Invoke("DeafEffPlay", 0.45f);
      Invoke("DeafEffPlay", 0.6f);
      Invoke("DeafEffPlay", 0.75f);
      Invoke("DeafEffPlay", 0.95f);
      Invoke("DeafEffPlay", 1.15f);
      Invoke("DeafEffPlay", 1.4f);
      Invoke("DeafEffPlay", 1.7f);
      Invoke("DeafEffPlay", 2.1f);
      Invoke("DeafEffPlay", 2.6f);
      Invoke("DeafEffPlay", 3.2f);
    }
    else
    {
      DeafEffPlay();
    }

    // Column 4 is gold, and the coin count is its leading digit: 350 gold gives 350/100 = 3 coins
    // at scale 1.5. 10000 or more matches no branch, so no coins spawn and scale keeps its last
    // value.
    int i = 0;
    if(GlobalParam.enemyParam[GlobalParam.enemyNum - 1,4]<100)
    {
      i = GlobalParam.enemyParam[GlobalParam.enemyNum - 1, 4]/10;
      scale = 1f;
    }
    else if(GlobalParam.enemyParam[GlobalParam.enemyNum - 1,4]<1000)
    {
      i = GlobalParam.enemyParam[GlobalParam.enemyNum - 1, 4]/100;
      scale = 1.5f;
    }
    else if (GlobalParam.enemyParam[GlobalParam.enemyNum - 1,4]<10000)
    {
      i = GlobalParam.enemyParam[GlobalParam.enemyNum - 1,4]/1000;
      scale = 2f;
    }

    // The full gold and score are added whatever number of coins is shown.
    GlobalParam.getGold += GlobalParam.enemyParam[GlobalParam.enemyNum - 1,4];
    GlobalParam.Score += GlobalParam.enemyParam[GlobalParam.enemyNum - 1, 5];

    for (int j = 0; j < i; j++)
    {
      // Each coin spawns after a random delay of up to 0.35 s and reads scale when it runs, after
      // this method has set it.
      float pauseTime = Random.Range(0f,0.35f);
      Invoke("InstanceGold", pauseTime);
    }

    // Atlas sprites are named by enemy row index.
    string num = (GlobalParam.enemyNum - 1).ToString();
    int height = atlas.GetSprite(num).height;
    int width = atlas.GetSprite(num).width;

    deadEnemySprite.spriteName = num;
    deadEnemySprite.height = height * 3;
    deadEnemySprite.width = width * 3;

    Invoke("HideEnemy", 1f);
  }

  void InstanceGold()
  {
    GameObject g = Instantiate(Gold, enemyTarget.transform.position, Gold.transform.rotation) as GameObject;
    // Each coin gets the scene control so it can play its pickup sound when it destroys itself.
    g.GetComponent<GoldCoin>().scene_control = scene_control;

    Vector3 gScale = new Vector3(0.05f, 0.05f, 0.05f)*scale;
    g.GetComponent<TweenScale>().from = gScale;
    g.GetComponent<TweenScale>().to = new Vector3(0f, gScale.y, gScale.z);

    float x = Random.Range(-1f, 1f);
    float y = Random.Range(4f, 6f);

    g.rigidbody.velocity = new Vector3(x, y, 0);
  }

  void DeafEffPlay()
  {
    Instantiate(deadEff, enemyTarget.transform.position, deadEff.transform.rotation);
    scene_control.playSe(SceneControl.SE.ENEMYDEAD);
  }

  void HideEnemy()
  {
    gameObject.SetActive(false);
  }
}
