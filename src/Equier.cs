/*
 * Lists owned equipment under two tabs. CreateItem walks every item whose ItemState column 2
 * matches the tab and that HaveItem marks as owned. It spawns a row prefab for each of the five on
 * the current page, stacked down from the anchor, and sends each row its item index. Tab and page
 * buttons delete every object tagged Item and then rebuild. Setting OpenFlg makes the next Update
 * rebuild the last chosen tab, weapons by default, at the current page.
 */
using UnityEngine;

public class Equier : MonoBehaviour
{
  public GameObject PositonAncher;
  public GameObject TtemPreat;

  public UISprite weaponTab;
  public UISprite defenceTab;

  public GameObject nextButton;
  public GameObject beforButton;

  public bool OpenFlg;

  public UILabel[] textLabel;
  public string[] enText;

  int openNum = 0;
  int type;


  int PageNum = 0;

	// Use this for initialization
	void Start ()
  {
    // In languages other than Japanese, each label takes the enText entry at the same index, so
    // enText needs at least as many entries as textLabel.
    if (GlobalParam.langage != LANGAGE.JAPANESE)
    {
      for (int i = 0; i < textLabel.Length; i++)
      {
        textLabel[i].text = enText[i];
      }
    }
	}
	
	// Update is called once per frame
	void Update ()
  {
    if (OpenFlg)
    {
      DelObj();
      CreateItem(openNum);
      OpenFlg = false;
    }
	}

  void CreateItem(int num)
  {
    // type keeps the shown tab so the page buttons rebuild the same list.
    type = num;
    // Page 2 shows matching owned items counted 10 to 14.
    int StartNum = PageNum * 5;
    //objectの生成間隔
    int c = 0;
    //生成物のカウント
    int cnt = 0;
    for (int i = 0; i < ItemParam.ItemName.Length; i++)
    {
      if (ItemParam.ItemState[i, 2] == num)
      {
        if (GlobalParam.HaveItem[i] != 0)
        {
          if (cnt >= StartNum && cnt < StartNum + 5)
          {
            GameObject Item = Instantiate(TtemPreat) as GameObject;
            Item.SendMessage("GetStates", i);
            Item.transform.parent = this.gameObject.transform;
            // Rows sit 0.225 units apart, so the third row (c = 2) is 0.45 below the anchor.
            Vector3 targetPos = new Vector3(PositonAncher.transform.position.x, PositonAncher.transform.position.y + (c * -0.225f), PositonAncher.transform.position.z);
            Item.transform.position = targetPos;
            c++;
          }

          cnt++;
        }
      }
    }

    // With 12 matching items, page 0 gives 12 - 0 = 12 > 5 and shows the next button, while page 2
    // gives 12 - 10 = 2 and hides it.
    if (cnt - (PageNum * 5) <= 5)
    {
      nextButton.SetActive(false);
    }
    else
    {
      nextButton.SetActive(true);
    }

    if (PageNum <= 0)
    {
      beforButton.SetActive(false);
    }
    else
    {
      beforButton.SetActive(true);
    }
  }


  public void WeaponTab()
  {
    DelObj();
    PageNum = 0;
    CreateItem(0);
    weaponTab.depth = 6;
    defenceTab.depth = 4;
    openNum = 0;
  }

  public void DefenceTab()
  {
    DelObj();
    PageNum = 0;
    CreateItem(1);
    weaponTab.depth = 4;
    defenceTab.depth = 6;
    openNum = 1;
  }

  public void NextPage()
  {
    PageNum++;
    DelObj();
    CreateItem(type);
  }

  public void BeforPage()
  {
    PageNum--;
    DelObj();
    CreateItem(type);
  }

  void DelObj()
  {
    // Deletion is by tag across the whole scene, so it removes any object tagged Item, not only
    // these rows.
    GameObject[] delObj = GameObject.FindGameObjectsWithTag("Item");
    foreach (GameObject d in delObj)
    {
      Destroy(d);
    }
  }
}
