/*
 * Runs the game scene's step machine over GlobalParam. A change is requested by writing nextStep.
 * On the next Update the block for that step runs once, then nowStep takes its value and nextStep
 * returns to NONE; while NONE is pending, the switch on nowStep does nothing. Timed calls chain
 * the steps: standby leads to GAME through HideText, GAMEOVER leads to GAMEEND through ShowResult,
 * and GAMECLEAR continues through StartEnding. Other scripts read nowStep; the result screen, for
 * example, waits for GAMEEND.
 */
using UnityEngine;

public class StateController : MonoBehaviour {

	public GameObject			result;
	public GameObject			HPbar;
	public GameObject			elementBar;
	public GameObject			backSheet;
	public GameObject			countDownObj;
	public GameObject			GameOverTitle;
	public GameObject			StartText;
	public GameObject			tutorealObj;
	public UISprite				enemySplite;
	public GameObject			Plincese;
	public EnergyBar			playerHp;
	public SceneControl			sceneController;
	public GameObject 			mainCamera;
	public GameObject StopButton;
	public GameObject backSeet;

	AudioListener				listener;
		AudioSource			mainCameraAudio;
		public GameObject  soundButton;

	void Start () {
	        Application.targetFrameRate = 60;
						if (Application.systemLanguage.ToString () == "Japanese") {
								GlobalParam.langage = LANGAGE.JAPANESE;
						} else {
								GlobalParam.langage = 1;
						}

		GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
		GlobalParam.reTryFlg = false;
		listener = mainCamera.GetComponent<AudioListener> ();
		mainCameraAudio = mainCamera.GetComponent<AudioSource>();
		// The saved "Sound" value sets the mute and the listener at start; with no saved value,
		// sound is turned on and "On" is stored.
		if (PlayerPrefs.HasKey ("Sound")) {
						if (PlayerPrefs.GetString ("Sound") == "On") {
								GlobalParam.audioFlg = true;
								mainCameraAudio.mute = false;
								soundButton.GetComponent<UIButton> ().normalSprite = "Buttons_Sound";
						} else {
								GlobalParam.audioFlg = false;
								mainCameraAudio.mute = true;
								listener.enabled = false;
								soundButton.GetComponent<UIButton> ().normalSprite = "Buttons_Mute";
						}
				} else {
						PlayerPrefs.SetString ("Sound", "On");
						GlobalParam.audioFlg = true;
						mainCameraAudio.mute = false;
						listener.enabled = true;
				}
	}
	// ゲームの流れ//
	//　タイトル --> ゲーム　--> ゲームオーバー
    void Update()
    {
				if (GlobalParam.nextStep == GlobalParam.STEP.NONE) {
						switch (GlobalParam.nowStep) {
		//////////////////////////////////////////////////////
		/////////////////「タイトル」/////////////////////////
		case GlobalParam.STEP.TITLE:

				break;
			
						case GlobalParam.STEP.GAMESTANDBY:

				break;
		////////////////////////////////////////////////////
		////////////////「ゲーム中」/////////////////////////
						case GlobalParam.STEP.GAME:

							break;

						case GlobalParam.STEP.GAMEOVER:

						break;
						}
				} else {

						switch (GlobalParam.nextStep) {
////////////////////////////////////////////////////////////
///////////////「タイトルから遷移」/////////////////////////
						case GlobalParam.STEP.TITLE:
								//結果から帰ってきたとき用

								GetState.GetPlayerState ();


								break;
		//////////////////チュートリアル表示///////////////////////
						case GlobalParam.STEP.TURTREAL:

								break;
			

		//////////////////////////////////////////////////////////
		/////////////////「メインゲームの遷移」/////////////////////
			//初期化処理//
						case GlobalParam.STEP.GAMESTANDBY:
					
					// Standby resets the run's shared values, so a retry starts from zero score,
					// zero gold and the first enemy.
					sceneController.playSe(SceneControl.SE.GAMESTART);
								//プレイヤーステータス代入
								GetState.GetPlayerState ();
								//スコア初期化
								GlobalParam.Score = 0;
								//パズル配列初期化
								GlobalParam.onActiveFlg = false;
								GlobalParam.active_Index = null;
								//EXP初期化
								GlobalParam.EXP = new float[5];
								//魔法Lv初期化
								GlobalParam.magic_Level = new int[4] { 1, 1, 1, 1 };
								//攻撃消去ブロック初期化
								GlobalParam.attackBlockNum = new int[5];
								//コンボ数初期化
								GlobalParam.combo_num = 0;

								GlobalParam.combo_num_Fix = 0;

								GlobalParam.NormalAttackEndFlg = false;

								GlobalParam.enemyNum = 0;

								GlobalParam.getGold = 0;

								GlobalParam.PuzzuleActiveFlg = false;

								GlobalParam.PuzzleStartFlg = false;

								// Without the "trutreal" key the tutorial is shown. Because
								// nextStep is copied into nowStep right after this switch, the
								// machine lands in TURTREAL without running that case. Otherwise
								// the start text shows, and HideText requests GAME after 1.5
								// seconds.
								if(!PlayerPrefs.HasKey("trutreal")){
										tutorealObj.SetActive(true);
									backSeet.SetActive(true);
										GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
						}else{
					
					StartText.SetActive(true);
					Invoke("HideText",1.5f);
							}
						break;
		/////ゲームスタート/////
			case GlobalParam.STEP.GAME:
					HPbar.SetActive(true);
								// The HP bar is filled to playerState[2], both as its maximum and
								// as its current value.
								playerHp.valueMax = GlobalParam.playerState[2];
								playerHp.valueCurrent = GlobalParam.playerState[2];
			break;

		//ゲームオーバー//
						case GlobalParam.STEP.GAMEOVER:
								// The result is requested three seconds after the game-over title
								// appears.
								Invoke ("ShowResult", 3f);
								GameOverTitle.SetActive (true);
			break;

		//リザルト状態//

						case GlobalParam.STEP.GAMEEND:
					GameObject.Find("AdMob").SendMessage("ShowBanner");
							mainCamera.GetComponent<AudioSource>().Stop();
					StopButton.SetActive(false);
					backSheet.SetActive(true);
					result.SetActive(true);
					HPbar.SetActive(false);
					elementBar.SetActive(false);
					countDownObj.SetActive(false);
					backSeet.SetActive(true);
								// Invoke and Time.deltaTime do not advance while timeScale is 0,
								// and the result screen's experience count and timers rely on
								// both.
								if(Time.timeScale == 0){
								Time.timeScale = 1;
								}
								if(PlayerPrefs.HasKey("Clear")){
								mainCameraAudio.mute = true;
								}
			break;
		//クリア状態//

						case GlobalParam.STEP.GAMECLEAR:
								backSheet.SetActive (true);
					HPbar.SetActive(false);
					elementBar.SetActive(false);
					countDownObj.SetActive(false);
					enemySplite.enabled = false;

					
					Invoke ("StartEnding", 3.5f);

			break;
				}

					// This handoff makes each block above run for exactly one frame per request.
					GlobalParam.nowStep = GlobalParam.nextStep;
					GlobalParam.nextStep = GlobalParam.STEP.NONE;
        		}
		}
	
	/// <summary>
	/// リザルトに遷移
	/// </summary>
	void ShowResult(){

		GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
	}

	/// <summary>
	/// Plays the start text's exit animation, hides the object half a second later, and requests
	/// GAME.
	/// </summary>
	void HideText(){
		StartText.GetComponent<Animation>().Play("StartOutAnimation");
		StartText.GetComponent<UILabel>().text = "START";
		Invoke("OffStartText",0.5f);
		GlobalParam.nextStep = GlobalParam.STEP.GAME;
	}

	void OffStartText(){
		StartText.SetActive(false);
	}

	/// <summary>
	/// The same start-text object is reused for the ending. Before the first clear, with no "Clear"
	/// key, the princess appears and no step is requested here; once the key exists, GAMEEND is
	/// requested at once.
	/// </summary>
	void StartEnding(){
		StartText.GetComponent<UILabel>().text = "CONGRATULATIONS";
		StartText.GetComponent<TweenScale>().enabled = true;
		StartText.SetActive(true);
		if(!PlayerPrefs.HasKey("Clear")){
		Plincese.SetActive(true);
		}else{
			GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
		}
	}

	/// <summary>
	/// Flips sound on or off, updating the mute, the listener, the button sprite and the saved
	/// "Sound" value together.
	/// </summary>
	public void SoundSwich(){
				if (GlobalParam.audioFlg) {
						GlobalParam.audioFlg = false;
						mainCameraAudio.mute = true;
						listener.enabled = false;
						PlayerPrefs.SetString ("Sound", "Off");
						soundButton.GetComponent<UIButton> ().normalSprite = "Buttons_Mute";
				} else {
						GlobalParam.audioFlg = true;
						mainCameraAudio.mute = false;
						listener.enabled = true;
						PlayerPrefs.SetString ("Sound", "On");
						soundButton.GetComponent<UIButton> ().normalSprite = "Buttons_Sound";
				}
		}

}
