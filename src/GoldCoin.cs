using UnityEngine;

public class GoldCoin : MonoBehaviour
{
  public GameObject hideEff;
  Vector3 defaltVec;
  float hideTime = 1.5f;
  float hideAddTime;

  public SceneControl scene_control;

  // Use this for initialization
  void Awake()
  {

  }

  // Update is called once per frame
  void Update()
  {

    // Each coin is removed 1.5 s after spawning, with a pickup effect and sound.
    hideAddTime += Time.deltaTime;

    if (hideAddTime > hideTime)
    {
      Instantiate(hideEff, transform.position, hideEff.transform.rotation);
      scene_control.playSe(SceneControl.SE.GETGOLD);
      Destroy(gameObject);
    }
  }
}
