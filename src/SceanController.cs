/*
 * Plays the opening story as numbered scenes and then loads the title scene. While idle, Update
 * counts time, and once seanTime[NowNum] has passed it shows the pointer and accepts a click.
 * Clock turns that click into nextNum = NowNum + 1. The next pass of Update then runs that scene's
 * one-off actions, records the scene in NowNum and clears nextNum. Scenes 1 to 5 start animations
 * and set the caption from textJp or textEn by index, and scene 6 fades out and loads the title
 * after three seconds.
 */
using UnityEngine;

public class SceanController : MonoBehaviour {
    public Animation Player;
    public Animation Plinsecce;
    public Animation Demon;
    public UISprite playerIcon;
    public UISprite plinceseIcon;
    public GameObject pointer;
    public UILabel text;
    public string[] textJp;
    public string[] textEn;
    public TweenAlpha startFeed;
    public GameObject feed;

    /// <summary>
    /// clickFlg is set only while waiting for the player; a nextNum of 0 means no scene change is
    /// pending.
    /// </summary>
    bool clickFlg;

    int seanNum;
    int nextNum;
    int NowNum;

    float seanAddTime;

    public float[] seanTime;

    public AudioSource audio;
    Vector3 defalutVec;
    bool bgmFlg = true;

    public UIButton soundButton;

	// Use this for initialization
	void Start () {

				// Any other system language stores 1 in its place.
				if (Application.systemLanguage.ToString () == "Japanese") {
						GlobalParam.langage = LANGAGE.JAPANESE;
				} else {
						GlobalParam.langage = 1;
				}

        nextNum = 0;
        NowNum = 0;
        // The player's starting scale is kept so Sean2Add can restore both characters to it.
        defalutVec = Player.gameObject.transform.localScale;
		if(GlobalParam.langage == LANGAGE.JAPANESE){
        text.text = textJp[nextNum];
		}else{
			text.text = textEn[nextNum];
		}
    }
	
	// Update is called once per frame
	void Update () {
        // GetMouseButton is true for as long as the button is held, so a held press advances as
        // soon as a scene allows a click. The nextNum set by Clock is then handled later in this
        // same frame by the else branch below.
        if (Input.GetMouseButton(0) && clickFlg)
        {
            Clock();
        }
        if (nextNum == 0)
        {
            seanAddTime += Time.deltaTime;
            if (!clickFlg)
            {
                // All six cases behave alike. NowNum 6 has no case, so no further click is offered
                // once the last scene starts. seanTime needs entries for 0 to 5.
                switch (NowNum)
                { 
                    case 0:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                    case 1:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                    case 2:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                    case 3:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                    case 4:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                    case 5:
                        if (seanAddTime > seanTime[NowNum])
                        {
                            clickFlg = true;
                            pointer.SetActive(true);
                        }
                        break;
                }
            }
        }
        else
        {
            switch (nextNum)
            {
                case 1:
                    startFeed.enabled = true;
                    Player.Play("PlayerAnimation1");
                    Plinsecce.Play("PlinceseAnimation1");
							if(GlobalParam.langage == LANGAGE.JAPANESE){
                    text.text = textJp[nextNum];
							}else{
								text.text = textEn[nextNum];
							}
                    break;
                case 2:
                    // After 0.45 seconds, Sean2Add stops both animations, restores their scale and
                    // switches both icons.
                    Invoke("Sean2Add", 0.45f);
                    Demon.Play("DemonAnimation1");
							if(GlobalParam.langage == LANGAGE.JAPANESE){
                    text.text = textJp[nextNum];
							}else{
								text.text = textEn[nextNum];
							}
                    break;
                case 3:
                    playerIcon.enabled = false;
                    plinceseIcon.enabled = false;
                    Plinsecce.gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
                    Demon.Play("DemonAnimation2");
                    // The princess's second animation starts after 0.35 seconds, through Sean3Add.
                    Invoke("Sean3Add", 0.35f);
							if(GlobalParam.langage == LANGAGE.JAPANESE){
                    text.text = textJp[nextNum];
							}else{
								text.text = textEn[nextNum];
							}
                    break;
                case 4:

                    Plinsecce.gameObject.SetActive(false);
                    Demon.gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
                    Demon.Play("DemonAnimation3");
							if(GlobalParam.langage == LANGAGE.JAPANESE){
                    text.text = textJp[nextNum];
							}else{
								text.text = textEn[nextNum];
							}
                    break;
                case 5:
                    Player.Play("PlayerAnimation2");
							if(GlobalParam.langage == LANGAGE.JAPANESE){
                    text.text = textJp[nextNum];
							}else{
								text.text = textEn[nextNum];
							}
                    break;
                case 6:
                    feed.SetActive(true);
                    // Scene 6 keeps the previous caption; GameStart loads the title scene three
                    // seconds after the fade object appears.
                    Invoke("GameStart", 3f);
                    break;
            }
            // Clearing nextNum makes each scene's actions run for one frame only, and the idle
            // timer restarts for the scene just entered.
            NowNum = nextNum;
            nextNum = 0;
        }
	}

    void GameStart()
    {

        // Setting nowStep to TITLE first makes the title controller's Start go straight to TITLE
        // rather than ONCETITLE.
        GlobalParam.nowStep = GlobalParam.STEP.TITLE;

        Application.LoadLevel("TitleScene");

    }
    void Clock()
    {
        if (clickFlg)
        {
            nextNum = NowNum + 1;
            clickFlg = false;
            pointer.SetActive(false);
            seanAddTime = 0;
        }
    }


    void Sean2Add()
    {
        playerIcon.spriteName = "emotion-icon2";
        plinceseIcon.spriteName = "emotion-icon2";
        Player.Stop();
        Plinsecce.Stop();
        Player.gameObject.transform.localScale = defalutVec;
        Plinsecce.gameObject.transform.localScale = defalutVec;
        Plinsecce.gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
    }

    void Sean3Add()
    {
        Plinsecce.Play("PlinceseAnimation2");
    }

    /// <summary>
    /// Toggles the music mute and the button sprite; the setting is held only in bgmFlg and is not
    /// saved.
    /// </summary>
    public void BGMController()
    {
        if (bgmFlg)
        {
            audio.mute = true;
            bgmFlg = false;
            soundButton.normalSprite = "Buttons_Mute";
        }
        else
        {
            audio.mute = false;
            bgmFlg = true;
            soundButton.normalSprite = "Buttons_Sound";
        }
    }
}
