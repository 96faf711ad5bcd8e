/*
 * Hides this object and shows TitleMain on the first mouse click.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	//最初のタイトル用のスクリプト//

	public GameObject	TitleMain;

	void Start () {
	
	}

	void Update () {
	
		if(Input.GetMouseButtonDown(0)){

				TitleMain.SetActive(true);
				gameObject.SetActive(false);
		}
	}
}
