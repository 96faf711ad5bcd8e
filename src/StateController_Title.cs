/*
 * Runs the title scene with the same nextStep and nowStep handoff as the game scene. Start picks
 * ONCETITLE, a tap-to-start screen, unless the previous step was TITLE. A tap there goes to TITLE
 * when the "trutreal" key exists and otherwise loads the tutorial scene. Entering TITLE shows the
 * menu and enables its buttons half a second later through GlobalParam.TitleButtonFlg. ShopFlg
 * serves as one lock for starting the game, the shop and the equipment window, so only one can be
 * active, and the close methods act only while it is set.
 */
using UnityEngine;

public class StateController_Title : MonoBehaviour {

	public GameObject	Shop;
	public GameObject	EquierWindow;
	public GameObject	StateWindow;
	public GameObject	TitleMain;
	public GameObject OnceTitle;
	public GameObject Trader;
	public GameObject twitter;
	public GameObject sound;
	public GameObject ranking;
	public Equier equier;
	public Animation anime;
	public UILabel HaveGold;
	public SoundController soundControoler;
	bool ShopFlg;

	public string[] buttonString; 
	public UILabel[] buttonTextEn;

	public GameObject admob;


	bool titleButtonFlg;

	void Start () {
				Application.targetFrameRate = 60;
				if (Application.systemLanguage.ToString () == "Japanese") {
						GlobalParam.langage = LANGAGE.JAPANESE;
				} else {
						GlobalParam.langage = 1;
				}
				// nowStep still holds the previous scene's value; the intro sets it to TITLE
				// before loading this scene.
				if (GlobalParam.nowStep != GlobalParam.STEP.TITLE) {
						GlobalParam.nextStep = GlobalParam.STEP.ONCETITLE;
				} else {
						GlobalParam.nextStep = GlobalParam.STEP.TITLE;
				}
		} 
	
	// Update is called once per frame
	void Update () {

				if (GlobalParam.nextStep == GlobalParam.STEP.NONE) {
						switch (GlobalParam.nowStep) {
						case GlobalParam.STEP.ONCETITLE:
								if (Input.GetMouseButtonDown (0)) {
										if (PlayerPrefs.HasKey ("trutreal")) {
												GlobalParam.nextStep = GlobalParam.STEP.TITLE;
										} else {
												Application.LoadLevel ("TutorealScene");
												admob.SendMessage("HideBanner");

										}
								}
								break;
				

						case GlobalParam.STEP.TITLE:

								HaveGold.text = GlobalParam.haveGold.ToString () + "G";

								break;


				

						}
				} else {
						switch (GlobalParam.nextStep) {

						case GlobalParam.STEP.ONCETITLE:

								soundControoler.BGMPlayer (false);

								OnceTitle.SetActive (true);

								break;

			
						case GlobalParam.STEP.TITLE:
							admob.SendMessage("ShowBanner");
							// The English button labels come from buttonString by index, so it
							// needs at least as many entries as buttonTextEn.
							if (GlobalParam.langage != LANGAGE.JAPANESE) {
									for (int i = 0; i < buttonTextEn.Length; i++) {
											buttonTextEn [i].text = buttonString [i];
									}
							}

								soundControoler.BGMPlayer (true);

								GetState.GetPlayerState ();
				
								StateWindow.SetActive (true);
								TitleMain.SetActive (true);
								OnceTitle.SetActive (false);
								// The buttons stay inert for half a second after the menu appears.
								Invoke ("SwichOn", 0.5f);
				InterStatiol();
								break;

						case GlobalParam.STEP.TURTREAL:
					
								break;

						}

						GlobalParam.nowStep = GlobalParam.nextStep;
						GlobalParam.nextStep = GlobalParam.STEP.NONE;

				}
		}

		void SwichOn(){
						GlobalParam.TitleButtonFlg = true;
		} 

	

	public void GameStart(){

		// Setting ShopFlg here as well keeps repeated taps during the 0.8-second move from opening
		// the shop or starting the game again.
		if(GlobalParam.TitleButtonFlg && ShopFlg == false){
			GameObject.FindWithTag ("Player").GetComponent<TweenPosition> ().enabled = true;
			StateWindow.SetActive(false);
			ShopFlg = true;
			Invoke ("ChangeSceanse", 0.8f);
		}
	}

	void ChangeSceanse(){
		GlobalParam.reTryFlg = true;
		Application.LoadLevel ("GameScene");
	}

	public void ShopOpen(){

		if (GlobalParam.TitleButtonFlg && ShopFlg == false) {
						anime.Stop ();
						anime.Play ();
						twitter.SetActive (false);
						sound.SetActive (false);
						ranking.SetActive (false);
						StateWindow.SetActive (false);
						Trader.SendMessage ("Show");
						ShopFlg = true;
						admob.SendMessage("HideBanner");
				}
	}
	public void CloseOpen(){

		if (ShopFlg == true) {
									anime.Stop ();
									anime.Play ("DownAnimation");
									twitter.SetActive (true);
									sound.SetActive (true);
									ranking.SetActive (true);
									Shop.SetActive (false);
									StateWindow.SetActive (true);
									Trader.SendMessage ("HideTrader");
									ShopFlg = false;
					admob.SendMessage("ShowBanner");
				}
	}
	/// <summary>
	/// The equipment window opens in place and slides the state window up; EqierClose plays the
	/// matching down animation.
	/// </summary>
	public void EqierOpen(){

		if (GlobalParam.TitleButtonFlg && ShopFlg == false) {
						EquierWindow.SetActive (true);
						anime.Stop ();
						anime.Play ();
						twitter.SetActive (false);
						sound.SetActive (false);
						ranking.SetActive (false);
						StateWindow.GetComponent<Animation>().Stop ();
						StateWindow.GetComponent<Animation>().Play ("StateUpAnimation");
						ShopFlg = true;
						equier.OpenFlg = true;
						admob.SendMessage("HideBanner");
				}
	}
	public void EqierClose(){
		if (ShopFlg == true) {
						EquierWindow.SetActive (false);
						anime.Stop ();
						anime.Play ("DownAnimation");
						twitter.SetActive (true);
						sound.SetActive (true);
						ranking.SetActive (true);
						StateWindow.GetComponent<Animation>().Stop ();
						StateWindow.GetComponent<Animation>().Play ("StateDownAnimation");
						ShopFlg = false;
					admob.SendMessage("ShowBanner");
				}
	}

	/// <summary>
	/// Counts title entries in "ADCount" and shows an interstitial when the stored count is above
	/// 4, then counts from 1 again. Traced from no key: entries one to five store 1 to 5, the sixth
	/// reads 5 and shows one, and every fifth entry after that does too.
	/// </summary>
	void InterStatiol(){
		int adNum = 0;
		if(PlayerPrefs.HasKey("ADCount")){
				adNum = PlayerPrefs.GetInt("ADCount");
		}
		if(adNum > 4){
			admob.SendMessage("ShowInterStatiolBanner");
			adNum = 0;
		}
		adNum ++;
		PlayerPrefs.SetInt("ADCount",adNum);
	}
}
