/*
 * During the GAME step, shows a combo counter that climbs toward GlobalParam.combo_num one step at
 * a time. It waits showWaitTime between steps and replays its animation on each step. It hides the
 * counter showTime after the combo falls to zero or below the shown value. It also shows backSheet
 * while NormalAttackEndFlg is set and hides it once the flag clears.
 */
using UnityEngine;

public class GUIControoler : MonoBehaviour {

  int OldCombo_num = 0;
  public GameObject ComboObj;
  public UILabel comboLabel;
  public float showTime;
  float showComboAddTime;

  public float showWaitTime;
  float showWaitAddTime;

  public GameObject backSheet;

	// Use this for initialization
	void Start () 
  {
	
	}
	
	// Update is called once per frame
	void Update () {

    switch (GlobalParam.nowStep)
    {
      case GlobalParam.STEP.GAME:
        ShowCombo();

        if(GlobalParam.NormalAttackEndFlg)
        {
          backSheet.SetActive(true);
        }
        else if (backSheet.activeSelf && !GlobalParam.NormalAttackEndFlg)
        {
          backSheet.SetActive(false);
        }
        break;
      case GlobalParam.STEP.GAMEEND:
        break;
    }
	
	}

  void ShowCombo()
  {
    // A reset or lower combo restarts the shown count at 0. The hide timer only advances while no
    // count-up is pending, because every pending frame zeroes it.
    if (GlobalParam.combo_num == 0 || OldCombo_num > GlobalParam.combo_num)
    {
      OldCombo_num = 0;
      if (ComboObj.activeSelf)
      {
        showComboAddTime += Time.deltaTime;
        if (showComboAddTime > showTime)
        {
          ComboObj.SetActive(false);
        }
      }
    }


    // A jump from 0 to 3 shows 1, 2, 3 with a showWaitTime gap each, and the counter only appears
    // once the real combo is above 1.
    if (OldCombo_num < GlobalParam.combo_num)
    {
      showWaitAddTime += Time.deltaTime;

      if (showWaitAddTime > showWaitTime)
      {
        ComboObj.GetComponent<Animation>().Stop();
        ComboObj.GetComponent<Animation>().Play();
        OldCombo_num += 1;
        comboLabel.text = OldCombo_num.ToString();
        showWaitAddTime = 0;
        if (!ComboObj.activeSelf && GlobalParam.combo_num > 1)
        {
          ComboObj.SetActive(true);
        }
      }

      showComboAddTime = 0;
    }
  }

  void ShowEXAttackObj()
  {
    backSheet.SetActive(true);
  }
}
