/*
 * Launches the ball upward at a speed set by the stage, with a random sideways part, then keeps it
 * on screen and at a fixed speed. Update bounces it off the left and right screen edges by
 * flipping its x velocity. OnCollisionEnter first rescales the velocity through BallSpeedCheck,
 * then lets BallAngleCheck redirect paddle hits and play the hit sounds. The speed field is the
 * one value that launch, bounce and rescale all share.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    Rigidbody myRigidbody;
    Transform myTransform;    //ボールの位置を取得するための変数
    Transform blockTransform; //ブロックの位置を取得するための変数
    float speed = 15;         //ボールのスピード
    AudioSource aud;          //効果音を鳴らすための変数
    float posWallR;           //右端の壁の位置
    float ballW;              //ボールの半径

    void Start()
    {
        //メインカメラ右から横幅[0,0] 右端位置のワールド座標を取得
        posWallR = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        ballW = this.gameObject.transform.localScale.x / 2;
        //物理的な動きをするコンポーネントを取得
        myRigidbody = GetComponent<Rigidbody>();
        //ステージごとにボールのスピードを少し早くする
        speed += GameManager.stageId / 5;
        // stageId is an integral value (it is passed to CreateBlock as an int), so the division
        // above truncates: stages 0–4 add 0 and stages 5–9 add 1, giving 16. The upward part is
        // always speed, so at speed 15 the x range of ±15 lets the launch lean up to 45 degrees
        // either side of vertical.
        float dir_x = Random.Range(-speed, speed); //ボールのスピードのX方向に射出方向をランダムで与える
        myRigidbody.velocity = new Vector3(dir_x, speed, 0);
        //オブジェクトのトランスフォーム情報をあらかじめ取得
        myTransform = transform;
        blockTransform = GameObject.Find("Blocks").transform;
        aud = GetComponent<AudioSource>();
    }

    void Update()
    {
        Vector3 pos = this.gameObject.transform.position; //オブジェクトの座標位置を取得する
        //ボールの座標が画面枠を飛び出ればspeedを-1かけて跳ね返す
        //X軸:横
        float vel_x = myRigidbody.velocity.x;
        // The left wall is taken as -posWallR, the mirror of the right edge. Testing the sign of
        // vel_x first means a ball that still overlaps the edge after flipping is not flipped back
        // on the next frame.
        if (0 < vel_x && posWallR <= pos.x + ballW)
        {
            float vel_y = myRigidbody.velocity.y;
            myRigidbody.velocity = new Vector2(vel_x * -1, vel_y);//X方向の速度情報を反転
            BallSpeedCheck();//速度を調整する
        }
        if (vel_x < 0 && pos.x - ballW <= -posWallR)
        {
            float vel_y = myRigidbody.velocity.y;
            myRigidbody.velocity = new Vector2(vel_x * -1, vel_y);
            BallSpeedCheck();//速度を調整する
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        BallSpeedCheck();//速度を調整する
        BallAngleCheck(collision);
    }

    void BallSpeedCheck()
    {
        //ボールと衝突時のベクトル情報を計算し、ベクトルの長さをspeedに固定化する
        Vector3 velocity = myRigidbody.velocity;
        // Clamping between speed and speed always yields speed, so any magnitude is replaced by
        // it. A zero velocity stays zero, because its normalized vector is zero.
        float fixdLength = Mathf.Clamp(velocity.magnitude, speed, speed);
        myRigidbody.velocity = velocity.normalized * fixdLength; //normalized正規化でベクトルの長さを１にしてから掛ける
        //垂直な角度と水平方向の長さを調整し角度の範囲を調整する
        float rate = 0.9f;
        // After rescaling, y stays below speed unless the ball moves straight up or down, so y is
        // usually pinned to ±0.9·speed with x kept. At speed 15, (9,12,0) becomes (9,13.5,0), and
        // a y of exactly 0 is pushed upward.
        if (0 <= myRigidbody.velocity.y & myRigidbody.velocity.y < speed)
        {
            myRigidbody.velocity =
                new Vector3(myRigidbody.velocity.x, speed * rate, myRigidbody.velocity.z);
        }
        if (-speed < myRigidbody.velocity.y & myRigidbody.velocity.y < 0)
        {
            myRigidbody.velocity =
                new Vector3(myRigidbody.velocity.x, -speed * rate, myRigidbody.velocity.z);
        }
    }

    /// <summary>
    /// On a paddle hit the new direction runs from the paddle's centre to the ball, so off-centre
    /// hits leave at flatter angles. The magnitude kept is the one BallSpeedCheck has just set.
    /// </summary>
    void BallAngleCheck(Collision collision)
    {
        //	キャラクターに接触時の反射計算方法
        if (collision.gameObject.CompareTag("Player"))
        {
            // プレイヤーの座標 取得
            Vector3 plPos = collision.transform.position;
            // 跳ね返り方向算出
            Vector3 dir = (myTransform.position - plPos).normalized;
            // 現在の速度
            float sp = myRigidbody.velocity.magnitude;
            // 跳ね返り方向への初速度設定
            myRigidbody.velocity = dir * sp;
            //衝突音を鳴らす
            GameManager.AudioPaddle();
        }
        if (collision.gameObject.CompareTag("Block"))
        {   //衝突音を鳴らす
            GameManager.AudioBlock();
        }
    }

}
