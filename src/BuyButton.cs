/*
 * Shop button for one item: GetState takes an item index, marks it owned if HaveItem says so, and
 * disables the button when the item is owned or unaffordable. ByuCheck buys the item when gold
 * suffices, saves ownership and gold, then reruns the same checks.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
  int itemNum;
  bool haveFlg;
  public UILabel text;
  public SoundController soundController;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
      // The controller is looked up by tag every frame, so a purchase needs Update to have run at
      // least once.
      soundController = GameObject.FindWithTag("SoundController").GetComponent<SoundController>();
      Debug.Log(soundController);
	}

  void GetState(int num)
  {
    itemNum = num;
    HaveCheck();
    ButtonEnable();
  }

  public void ByuCheck()
  {
    // Column 1 of ItemState is the price, and equal gold is enough: 100 gold buys a 100-gold item
    // and leaves 0.
    if (GlobalParam.haveGold >= ItemParam.ItemState[itemNum, 1])
    {
      GlobalParam.HaveItem[itemNum] = 1;
      GlobalParam.haveGold -= ItemParam.ItemState[itemNum, 1];
      // Ownership and the gold left are written to PlayerPrefs at once.
      PlayerPrefs.SetInt("HaveItem" + itemNum, 1);
      PlayerPrefs.SetInt("HaveGold", GlobalParam.haveGold);
      soundController.SoundPlay(1);
      PlayerPrefs.Save();
    }

    HaveCheck();
    ButtonEnable();
  }

  void HaveCheck()
  {
    // haveFlg is never cleared, so once an item is owned its button stays disabled.
    if (GlobalParam.HaveItem[itemNum] != 0)
    {
      haveFlg = true;
    }
  }

  void ButtonEnable()
  {
    Debug.Log(GlobalParam.haveGold);
    Debug.Log(ItemParam.ItemState[itemNum, 1]);
    if (haveFlg)
    {
      GetComponent<UIButton>().isEnabled = false;
      text.text = "購入済";
    }
    else if (GlobalParam.haveGold < ItemParam.ItemState[itemNum, 1])
    {
      GetComponent<UIButton>().isEnabled = false;
    }
  }
}
