/*
 * Animates a shop trader in and out and swaps its purchase message between two localized strings.
 * Show starts the entry animation, and Update reveals the text and shop window 0.45 s later.
 * BuyItem shows the second string, and Update restores the first one second afterwards.
 */
using UnityEngine;

public class Trader : MonoBehaviour {

	private bool showTextFlg;
	private float animationAddTime;
	public GameObject text;
	public GameObject shopWindow;
	private float animationTime = 0.45f;	

	public UILabel buyText;
	private bool buyTextFlg;
	private float ShowTextTime = 1f;
	private float ShowTextAddTime;
	public string[] textStrJp;
	public string[] textStrEn;


	void Update(){

		// HideTrader clears this flag, so a reveal still pending when the trader leaves never
		// happens.
		if(showTextFlg){
			animationAddTime += Time.deltaTime;
			if(animationAddTime > animationTime){
				text.SetActive(true);
				shopWindow.SetActive(true);
				showTextFlg = false;
			}
		}
		
		// BuyItem leaves ShowTextAddTime alone, so buying again within the second keeps the first
		// deadline instead of restarting it.
		if(buyTextFlg){
			ShowTextAddTime += Time.deltaTime;
			if(ShowTextAddTime > ShowTextTime){
				buyTextFlg = false;
				ShowTextAddTime = 0;
				// Index 0 holds the default message and index 1 the purchase message, so both
				// arrays need at least two entries.
				if(GlobalParam.langage == LANGAGE.JAPANESE){
					buyText.text = textStrJp[0];
				}
				else{
					buyText.text = textStrEn[0];
				}
			}
		}
	}
	
	void Show(){
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("TraderAnimation");
		if(GlobalParam.langage == LANGAGE.JAPANESE){
			buyText.text = textStrJp[0];
		}
		else{
			buyText.text = textStrEn[0];
		}

		showTextFlg = true;
		animationAddTime = 0;
	}
	
	void HideTrader(){
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("TraderOutAnimation");
		text.SetActive(false);
		showTextFlg = false;
		animationAddTime = 0;
	}
	
	void Hide(){
		gameObject.SetActive(false);
	}
	
	void BuyItem(){
		if(GlobalParam.langage == LANGAGE.JAPANESE){
			buyText.text = textStrJp[1];
		}
		else{
			buyText.text = textStrEn[1];
		}
		buyTextFlg = true;
	}
	


}
