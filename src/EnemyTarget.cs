/*
 * Handles hits from elemental balls. When a ball enters, its clone name picks element 0 to 3, and
 * InstanceText applies and shows the damage. The ball is then destroyed, the matching hit effect
 * spawns and is removed after 2 s, and the matching sound plays. Each hit also starts a short
 * sideways shake that Update drives until the enemy snaps back to the position saved in Start.
 */
using UnityEngine;

public class EnemyTarget : MonoBehaviour
{
  public EnergyBar enemyHP;
  public GameObject[] hitEff;
  public InstanceText instanceText;

  Vector3 defoltPos;
  Vector3 defoltEnemyPos;
  Vector3 hitPos;

  int defaltFontSize;
  int defaltDesp;

  bool shake_is_active;

  private float angle = -1f;
  public GameObject enemy;
  float shakeTime;


  public SceneControl scene_control;

	// Use this for initialization
  void Start()
  {
    defoltEnemyPos = enemy.transform.position;
  }
	
	void Update ()
  {
    if(shake_is_active)
    {
      Shake_Enemy();
    }
	}

  //タップ処理
  private void OnTriggerEnter(Collider other)
  {
    // A hit during a shake does not reset shakeTime, so the shake still ends at its first 0.2 s
    // limit.
    shake_is_active = true;

    // Any other collider name keeps element 0 and is handled as fire.
    int element = 0;
    hitPos = other.transform.position;

    switch (other.name)
    {
      case "FireBall(Clone)":
        element = 0;
        break;
      case "IceBall(Clone)":
        element = 1;
        break;
      case "WindowBall(Clone)":
        element = 2;
        break;
      case "RockBall(Clone)":
        element = 3;
        break;
    }

    //敵の体力減らす処理
    instanceText.InstanceTextObj(element);

    //オブジェ削除
    Destroy(other.gameObject);

    //ヒットエフェクト生成
    GameObject h = Instantiate(hitEff[element], other.transform.position, transform.rotation) as GameObject;

    switch(element)
    {
      case 0:
        scene_control.playSe(SceneControl.SE.FIRE);
        break;
      case 1:
        scene_control.playSe(SceneControl.SE.ICE);
        break;
      case 2:
        scene_control.playSe(SceneControl.SE.WINDOW);
        break;
      case 3:
        scene_control.playSe(SceneControl.SE.ROCK);
        break;
    }

    //エフェクト削除
    Destroy(h, 2.0f);
  }

  void Shake_Enemy()
  {
    if (shake_is_active)
    {
      shakeTime += Time.deltaTime;
      // The angle steps one radian per frame, so cos(angle) swings the offset side to side. The
      // amplitude falls from 0.025 by shakeTime/10, to about 0.015 at 0.1 s.
      angle += 1f;
      float x = Mathf.Cos(angle);
      float s = 0.025f - (shakeTime / 10);
      if (s < 0)
      {
        s = 0.001f;
      }
      enemy.transform.position = new Vector3(enemy.transform.position.x + x * s, enemy.transform.position.y, enemy.transform.position.z);

      // Offsets add onto the current position, so the reset to defoltEnemyPos after 0.2 s is what
      // removes the drift.
      if (shakeTime > 0.2f)
      {
        shake_is_active = false;
        angle = -1f;
        enemy.transform.position = defoltEnemyPos;
        shakeTime = 0f;
      }
    }
  }
}
