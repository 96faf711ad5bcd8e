using UnityEngine;

/// <summary>
/// The princess of the first clear. A tap saves the clear and shows the results.
/// </summary>
public class Plincese : MonoBehaviour
{
  void Update()
  {
    if (GlobalParam.nowStep == GlobalParam.STEP.GAMECLEAR && Input.GetMouseButtonDown(0))
    {
      PlayerPrefs.SetString("Clear", "true");
      PlayerPrefs.Save();
      GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
    }
  }
}
