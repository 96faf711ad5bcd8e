/*
 * Runs the block puzzle scene: Start wires up a new StackBlockControl and the vanish effect,
 * Update advances the stack and a short swap timer only while the step is GAME, and SwapIndex
 * exchanges two blocks' colors and checks for connections. CheckIndex maps a block back to its
 * grid cell for those swaps, and playSe plays sound effects through the first AudioSource.
 */
using UnityEngine;

public class SceneControl : MonoBehaviour {

    /// <summary>
    /// Values other than NONE index audio_clips directly, so the array needs a clip at each of the
    /// 18 positions before NUM, in this order.
    /// </summary>
    public enum SE
    {
        NONE = -1,
        DROP_CONNECT = 0,	// 落下とブロック連結時SE
        COMBO,
        GETGOLD,
        PLAYERDAMAGE,
        PLAYERDEAD,
        ELEMENTLVUP,
        MAGICA,
        FIRE,
        ICE,
        WINDOW,
        ROCK,
        HEAL,
        ENEMYDEAD,
        LEVELUP,
        CLEAR,
        EXPADD,
        GAMESTART,
        HIGHSCORE,

        NUM
    }

    //オブジェクト
    public GameObject StackBlockPrefab;
    //スクリプト
    public StackBlockControl stack_control;
    public VanishEffectControl vanish_fx_control;

    public Material[] block_materials;

    //最大高さ
    public static int MAX_HEIGHT_LEVEL = 50;
    //高さレベル
    public int height_level;
    //ゲーム開始時間
    public float step_timer;

  

    /// <summary>
    /// Time since the last swap; Update clears GlobalParam.SwapFlg once it exceeds swapTime, so
    /// 0.01 s usually means the next frame at 60 fps (about 0.0167 s).
    /// </summary>
    float swapAddTime = 0;

    public float slider_value = 0.5f;

    
    // AudioClips
    public AudioClip[] audio_clips;
    public AudioSource[] audios;

    float swapTime = 0.01f;
    	// SoundEffect
    public void playSe( SE se ) {
         if (GlobalParam.audioFlg)
         {
         audios[0].PlayOneShot(audio_clips[(int)se]);
         }
    }

    // Use this for initialization
    void Start () {
        //初期化
        Block.materials = block_materials;
        // The prefab and this back-reference are assigned before create() is called.
        stack_control = new StackBlockControl();

        //シーンファイルごとに変わってくる
        stack_control.StackBlockPrefab = StackBlockPrefab;
        // スタックブロック初期化
        
        
        stack_control.scene_control = this;
        stack_control.create();
        //ブロックの連結アニメーションの演出script
        vanish_fx_control = GameObject.FindGameObjectWithTag("VanishEffectControl").GetComponent<VanishEffectControl>();

        // Replaces whatever was assigned in the inspector with the AudioSources on this object;
        // playSe uses only the first.
        audios = GetComponents<AudioSource>();
        //高さ初期化
        height_level = 0;

        // Every scene start resets GlobalParam.EXP to ten zeros.
        GlobalParam.EXP = new float[10];
    }
	
	// Update is called once per frame
	void Update () {

        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            stack_control.update();

                //スワップ時間を計測
            if (GlobalParam.NormalAttackEndFlg == false && GlobalParam.SwapFlg == true)
            {
                swapAddTime += Time.deltaTime;
                if (swapAddTime > swapTime)
                {
                    GlobalParam.SwapFlg = false;
                }
            }

        }
	}

    //高さ加算
    public void heightGain()
    {
        // Clamps at MAX_HEIGHT_LEVEL, so calls past 50 leave it at 50.
        if (height_level < MAX_HEIGHT_LEVEL)
        {
            height_level++;
        }
    }

    //ブロック渡してブロック場所を渡してもらう
    public int[] CheckIndex(StackBlock _block)
    {
        

        // A block not in the grid returns {0, 0}, the same as a block at cell (0, 0). The break
        // exits only the X loop, so the remaining rows are still scanned. The result is {X, Y},
        // the order SwapIndex uses to index blocks.
        int[] value = new int[2] {0,0};
        for(int Y = 0 ; Y < StackBlockControl.BLOCK_NUM_Y ; Y++)
        {
            for(int X = 0 ; X < StackBlockControl.BLOCK_NUM_X ; X++)
            {
                if(stack_control.blocks[X,Y] == _block)
                {
                    value[0] = X;
                    value[1] = Y;
                    break;
                }
            }
        }
        return value;
    }

    //スワップさせる
    public void SwapIndex(int[] index1, int[] index2)
    {
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            //通常攻撃の間はする
            if (GlobalParam.NormalAttackEndFlg == false)
            {

                // Only color type and material move between the two cells; the block objects stay
                // where they are.
                Block.COLOR_TYPE col1 = stack_control.blocks[index1[0], index1[1]].color_type;
                Block.COLOR_TYPE col2 = stack_control.blocks[index2[0], index2[1]].color_type;

                Material material1 = stack_control.blocks[index1[0], index1[1]].gameObject.GetComponent<MeshRenderer>().materials[0];
                Material material2 = stack_control.blocks[index2[0], index2[1]].gameObject.GetComponent<MeshRenderer>().materials[0];

                stack_control.blocks[index1[0], index1[1]].color_type = col2;
                stack_control.blocks[index2[0], index2[1]].color_type = col1;

                stack_control.blocks[index1[0], index1[1]].gameObject.GetComponent<MeshRenderer>().material = material2;
                stack_control.blocks[index2[0], index2[1]].gameObject.GetComponent<MeshRenderer>().material = material1;

                //スワップしてる時だけオンにする
                //TweenScaleオフ
                stack_control.blocks[index1[0], index1[1]].gameObject.GetComponent<TweenScale>().enabled = false;
                stack_control.blocks[index2[0], index2[1]].gameObject.GetComponent<TweenScale>().enabled = false;
                //ローカルスケールを初期値に戻す
                stack_control.blocks[index1[0], index1[1]].gameObject.transform.localScale = StackBlockPrefab.transform.localScale;
                stack_control.blocks[index2[0], index2[1]].gameObject.transform.localScale = StackBlockPrefab.transform.localScale;


                //スワップ試行後に判定
                stack_control.CheckConnect();

                GlobalParam.SwapFlg = true;
                swapAddTime = 0.0f;

            }
            else
            {
                //TweenScaleオフ
                stack_control.blocks[index1[0], index1[1]].gameObject.GetComponent<TweenScale>().enabled = false;
                // Outside the normal attack phase the blocks are not swapped; only their scale
                // tween is stopped and their size reset.
                stack_control.blocks[index2[0], index2[1]].gameObject.GetComponent<TweenScale>().enabled = false;
                //ローカルスケールを初期値に戻す
                stack_control.blocks[index1[0], index1[1]].gameObject.transform.localScale = StackBlockPrefab.transform.localScale;
                stack_control.blocks[index2[0], index2[1]].gameObject.transform.localScale = StackBlockPrefab.transform.localScale;
            }

        }
    }
}
