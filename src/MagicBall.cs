/*
 * Moves a spell ball toward a target: GetTarget supplies the target and a random delay, and once
 * that delay has passed while the step is GAME, the first frame starts the particles and later
 * frames steer and accelerate the ball. Start sets the element from the clone's name and scales
 * particle size by that element's level.
 */
using UnityEngine;

public class MagicBall : MonoBehaviour {

    public float turnRate;//角度の変更
	public float moveSpeed;//そこにいくまでの速さ
	public float turnRateAcceleration;//角度の変更の加速度
	GameObject target;
	public float missileAddAcceleration;//加速度
	float missileAcceleration = 0.0f;//加速度
	bool moveFlg = false;//玉に動いて良いぜって教えているフラグ

	int magic_num;//0火　1水　2岩　3風

	//自分が動きだすまでのまち時間
	float waitTime;
	float waitAddTime = 0.0f;

/// <summary>
/// A level of 10 gives 1 + 10 × 0.02 = 1.2 times the start size; a name outside the four cases
/// leaves magic_num at 0.
/// </summary>
void Start () {
        switch (gameObject.name)
        {
            case "FireBall(Clone)":
                magic_num = 0;
                break;
            case "IceBall(Clone)":
                magic_num = 1;
                break;
            case "RockBall(Clone)":
                magic_num = 2;
                break;
            case "WindowBall(Clone)":
                magic_num = 3;
                break;
        }

        //ball球レベルアップ時魔法の大きさ
        gameObject.GetComponent<ParticleSystem>().startSize *= (1 + GlobalParam.magic_Level[magic_num] * 0.02f);

    }

    //ボールの動き
    void Update()
    {
        //ゲーム終わったらいらない
        if (GlobalParam.nowStep != GlobalParam.STEP.GAME && GlobalParam.nowStep != GlobalParam.STEP.GAMESTOP)
        {
            Destroy(gameObject);
        }

        //設定した時間立ったら
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            // The timer runs only in GAME, so GAMESTOP pauses the ball without destroying it.
            waitAddTime += Time.deltaTime;
            if (waitAddTime > waitTime)
            {
                if (moveFlg)
                {
                    //ターゲットの方に向く
                    Quaternion q = Quaternion.LookRotation(transform.position - target.transform.position);
                    // The rotation looks from the target toward the ball, so the ball's forward
                    // faces away and the velocity is negated to fly toward the target; the z
                    // result is computed but roll is set to 0.
                    float y = transform.eulerAngles.y;
                    y = Mathf.LerpAngle(y, q.eulerAngles.y, turnRate * Time.deltaTime);
                    float z = transform.eulerAngles.z;
                    z = Mathf.LerpAngle(z, q.eulerAngles.z, turnRate * Time.deltaTime);
                    float x = transform.eulerAngles.x;
                    x = Mathf.LerpAngle(x, q.eulerAngles.x, turnRate * Time.deltaTime);
                    transform.rotation = Quaternion.Euler(x, y, 0.0f);
                    //前方向に移動
                    missileAcceleration += (missileAddAcceleration * Time.deltaTime);
                    rigidbody.velocity = transform.forward * (moveSpeed + missileAcceleration) * -1.0f;

                    // turnRate grows every moving frame, so homing tightens the longer the ball
                    // flies.
                    turnRate += turnRateAcceleration * Time.deltaTime;
                }
                else
                {
                    GetComponent<ParticleSystem>().Play();
                    moveFlg = true;
                }
            }
        }
        
    }

    //衝突判定したもの取る用
	void GetTarget(GameObject obj)
    {
		target = obj;
		waitTime = Random.Range(0.01f, 0.401f);
    }

}
