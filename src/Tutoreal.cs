using UnityEngine;

/// <summary>
/// The first game's tutorial. A tap saves that it was seen and starts the game.
/// </summary>
public class Tutoreal : MonoBehaviour
{
  public GameObject backSeet;

  void Update()
  {
    if (GlobalParam.nowStep == GlobalParam.STEP.TURTREAL && Input.GetMouseButtonDown(0))
    {
      PlayerPrefs.SetInt("trutreal", 1);
      PlayerPrefs.Save();
      backSeet.SetActive(false);
      gameObject.SetActive(false);
      GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
    }
  }
}
