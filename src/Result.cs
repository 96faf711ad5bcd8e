/*
 * Runs the result screen once the shared step is GAMEEND. The first such frame shows the score,
 * the best score and the gold earned, adds that gold to the held total, and sets the message about
 * enemies left. After that, each frame moves a slice of the score into experience through AddEXP,
 * which updates the bar and raises the level whenever the bar fills. When the score is used up and
 * no level is owed, the progress is saved and the buttons are enabled, so BackTitle and Retry do
 * nothing before then.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
	public UILabel Scorelabel;
	public UILabel ExpToplabel;
	public UILabel ExpButtomlabel;
	public UILabel nokorilabel;
	public UILabel bestScoreText;
	public UILabel GetGoldlabel;
	public UISlider uislder;
	public GameObject BestScoreIcon;
	public GameObject LVUpText;
	public GameObject subButton;
	public SceneControl scene_control;
	public GameObject adController;

	/// <summary>
	/// Score is the run's total, tmpScore is the part not yet turned into experience, and NowExp is
	/// the experience within the current level.
	/// </summary>
	int	Score;
	int	tmpScore;
	bool showFlg;
	bool AddExpEndFlg;
	int NowExp;
	bool buttonEnableFlg;
	bool lvupTimeFlg;

	float hideAddTime;

	void Update(){
		if(GlobalParam.nowStep == GlobalParam.STEP.GAMEEND){
						if (!showFlg) {
								Score = GlobalParam.Score;
								Scorelabel.text = Score.ToString ();
								tmpScore = GlobalParam.Score;
								NowExp = GlobalParam.PlayerExp;



								CheckBest ();

								GetGoldlabel.text = GlobalParam.getGold.ToString () + "G";
								GlobalParam.haveGold += GlobalParam.getGold;
								int LastNum;
								// Example: with 12 rows in enemyParam and no "Clear" key, LastNum
								// is 10; with enemyNum at 3, the label reads 10 - (3 + 1) = 6.
								if(PlayerPrefs.HasKey("Clear")){
									if(PlayerPrefs.GetString("Clear") != "true"){
										LastNum = GlobalParam.enemyParam.GetLength (0);
									}else{
										LastNum = GlobalParam.enemyParam.GetLength (0)-2;
									}
								}else{
									LastNum = GlobalParam.enemyParam.GetLength (0)-2;
								}
								int EnemyMoveNum = LastNum-(GlobalParam.enemyNum+1);

								if(GlobalParam.enemyNum != LastNum){
								if(PlayerPrefs.HasKey("Clear")){
									if(GlobalParam.langage == LANGAGE.JAPANESE){
									nokorilabel.text = "創造主まであと" + EnemyMoveNum.ToString () + "匹";
									}else{
										nokorilabel.text = "Destroyer appears at "+EnemyMoveNum.ToString()+" after.";
									}
								}else{
										if(GlobalParam.langage == LANGAGE.JAPANESE){
									nokorilabel.text = "魔王まであと" + EnemyMoveNum.ToString () + "匹";
										}else{
											nokorilabel.text = "Demon appears at "+EnemyMoveNum.ToString()+" after.";
										}
								}
								}else{
									if(PlayerPrefs.GetString("Clear") != "true"){
										if(GlobalParam.langage == LANGAGE.JAPANESE){
											nokorilabel.text = "創造主討伐成功！";
										}else{
											nokorilabel.text = "Destroyer extermination success!";
										}
									}else{
										if(GlobalParam.langage == LANGAGE.JAPANESE){
											nokorilabel.text = "魔王討伐成功！";
										}else{
											nokorilabel.text = "Demon extermination success!";
										}
										// Storing "true2" in place of "true" sends later results
										// to the first branch above, which uses the full table
										// length as LastNum.
										PlayerPrefs.SetString("Clear","true2");
									}
								}
								
								showFlg = true;
						}
						if(!AddExpEndFlg && !lvupTimeFlg){
								AddEXP ();
						}
			if(LVUpText.activeSelf){
				hideAddTime += Time.deltaTime;
				if(hideAddTime > 1.5f){
					LVUpText.SetActive(false);
				}
			}
		
		}
	}

	void AddEXP(){
		int NextExp = this.NextExp ();
		scene_control.playSe (SceneControl.SE.EXPADD);
		// The whole score is now in and no level is left to gain, so this call saves, enables the
		// buttons and requests the ad.
		if (tmpScore < 1 && NowExp < NextExp) {
			AddExpEndFlg = true;
			GlobalParam.PlayerExp = NowExp;
			DataSave ();
			buttonEnableFlg = true;
			subButton.SetActive(true);
			adController.SendMessage("InterStatiol");
				} else if (tmpScore < 1) {
						// A level is still owed: the check below takes it, and a later call saves.
				} else if (tmpScore < 20) {
						tmpScore -= 1;
						NowExp += 1;
				} else if (tmpScore < (Score * 0.1f)) {
						// The step is 1% of the score below one tenth of it and 1.2% above. When
						// that step is 1 or less, or would leave 10 or fewer points, 5 moves
						// instead. Example: Score 1000 moves 12 per frame down to 100 left, then
						// 10 per frame; Score 100 moves 5, since 1.2 truncates to 1.
						if ((tmpScore - (int)((Score * 0.01f))) > 10 && (int)((Score * 0.01f)) > 1) {
								tmpScore -= (int)((Score * 0.01f));
								NowExp += (int)(Score * 0.01f);
						} else {
								tmpScore -= 5;
								NowExp += 5;
						}
				} else if (tmpScore >= (Score * 0.1f)) {
						if ((tmpScore - (int)((Score * 0.012f))) > 10 && (int)((Score * 0.012f)) > 1) {
								tmpScore -= (int)((Score * 0.012f));
								NowExp += (int)(Score * 0.012f);
						} else {
								tmpScore -= 5;
								NowExp += 5;
						}
				}
		ExpToplabel.text = NowExp.ToString ();
		ExpButtomlabel.text = "/ " + NextExp.ToString ();
		uislder.value = (float)NowExp / (float)NextExp;
		if (NowExp >= NextExp) {
			// The excess carries into the new level: 105 against a need of 100 leaves 5, measured
			// next call against the new level's need.
			NowExp = NowExp - NextExp;
			LvUpState ();
			if(GlobalParam.langage != LANGAGE.JAPANESE){
				LVUpText.gameObject.GetComponent<UILabel>().text = "Level UP";
			}
			lvupTimeFlg = true;
			// While lvupTimeFlg is set, Update skips AddEXP, so the transfer pauses for 0.4
			// seconds after each level-up.
			Invoke("LvUPFlgOff",0.4f);
			hideAddTime = 0;
			LVUpText.SetActive (true);
			LVUpText.GetComponent<Animation>().Stop ();
			LVUpText.GetComponent<Animation>().Play ();
			scene_control.playSe (SceneControl.SE.LEVELUP);
		}

	}

	int NextExp(){
		return GlobalParam.playerStateTable [GlobalParam.PlayerLV, 3];
	}

	void LvUPFlgOff(){
		lvupTimeFlg = false;
	}

	void HideLvText(){
		LVUpText.SetActive(false);
	}

	void LvUpState(){
		GlobalParam.PlayerLV ++;
		
	}
	
	void DataSave(){
		PlayerPrefs.SetInt ("PlayerLevel", GlobalParam.PlayerLV);
		PlayerPrefs.SetInt ("PlayerExp", GlobalParam.PlayerExp);
		PlayerPrefs.SetInt ("HaveGold", GlobalParam.haveGold);
		PlayerPrefs.Save ();
	}


	public void BackTitle(){
		if(buttonEnableFlg){
			GlobalParam.nextStep = GlobalParam.STEP.TITLE;

				Application.LoadLevel("TitleScene");
				
		}
	}
	public void Retry(){
		if(buttonEnableFlg){
			GlobalParam.reTryFlg = true;
			GlobalParam.enemyNum = 0;
			GameObject.Find("AdMob").SendMessage("HideBanner");
			GameObject.Find("Nend").SendMessage("Hide");
			Application.LoadLevel("GameScene");
		}

	}

	/// <summary>
	/// A new best is stored only when Score is strictly higher, with the sound and the icon; the
	/// very first result stores and posts its score without them.
	/// </summary>
	void CheckBest(){
		if (PlayerPrefs.HasKey ("BestScore")) {
			if (PlayerPrefs.GetInt ("BestScore") < Score) {
				PlayerPrefs.SetInt ("BestScore", Score);
				BestScoreIcon.SetActive (true);
				scene_control.playSe (SceneControl.SE.HIGHSCORE);
				gameObject.SendMessage ("ScorePost", Score);
			}
		} else {
			PlayerPrefs.SetInt ("BestScore", Score);
			gameObject.SendMessage ("ScorePost", Score);

		}

		bestScoreText.text = "Best : " + PlayerPrefs.GetInt ("BestScore").ToString ();
	}
}
