/*
 * Shows the items of one type, five per page, as prefab copies stacked downward from the anchor
 * under this object. Each tab or page button destroys every object tagged "Item" and rebuilds the
 * list through CreateItem.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public GameObject PositonAncher;
	public GameObject	TtemPreat;
	public UISprite weaponTab;
	public UISprite	defenceTab;
	public GameObject nextButton;
	public GameObject beforButton;
	public UILabel[] textLabel;
	public string[] enText;
	int type;
	int PageNum;

	// Use this for initialization
	void Start () {
		CreateItem (0);
		if (GlobalParam.langage != LANGAGE.JAPANESE) {
			for(int i = 0; i < textLabel.Length;i++){
					textLabel[i].text = enText[i];
				}
		}
	}

	void CreateItem(int num){

		type = num;
		int LeftPage = PageNum*5;
		int t = 0;
		int index = 0;
		for (int i = 0; i < ItemParam.ItemName.Length; i++) {
			if(ItemParam.ItemState[i,2]==num){
					// Items flagged 1 in column 3 appear only once the "Clear" key exists. index
					// counts every listed item, and only indices PageNum*5 to PageNum*5+4 are
					// spawned.
					if((ItemParam.ItemState[i,3] == 1 && PlayerPrefs.HasKey("Clear"))||ItemParam.ItemState[i,3]== 0){
						if(index >= LeftPage && index < (LeftPage+5)){
							GameObject Item = Instantiate (TtemPreat) as GameObject;
							Item.SendMessage ("GetStates", i);
							Item.transform.parent = gameObject.transform;
							Vector3 vec = new Vector3 (PositonAncher.transform.position.x, PositonAncher.transform.position.y + (t * -0.225f), PositonAncher.transform.position.z);
							Item.transform.position = vec;
							t += 1;
						}
						index ++;
				}
			}
		}
			// Example: 12 items on page 1 leaves 12 - 5 = 7 from this page's start, which is more
			// than 5, so Next shows; on page 2 it is 2 and Next hides.
			if (index - (PageNum * 5) <= 5) {
				nextButton.SetActive (false);
			} else {
				nextButton.SetActive (true);
			}

			if (PageNum <= 0) {
				beforButton.SetActive (false);
			} else {
				beforButton.SetActive (true);
			}
		}




	public void WeaponTab(){
		DelObj ();
		PageNum = 0;
		CreateItem (0);
		weaponTab.depth = 6;
		defenceTab.depth = 4;
	}
	public void DefenceTab(){
			DelObj ();
		PageNum = 0;
		CreateItem (1);
		weaponTab.depth = 4;
		defenceTab.depth = 6;

	}

	public void NextPage(){
		PageNum += 1;
		DelObj ();
		CreateItem (type);
	}

	public void BeforPage(){
		PageNum -= 1;
		DelObj ();
		CreateItem (type);
	}

	void DelObj(){
			GameObject[] delObj = GameObject.FindGameObjectsWithTag ("Item");
			foreach (GameObject d in delObj) {
				Destroy (d);
			}
}}
