/*
 * Checks every frame whether the stage's blocks have run out and, if so, ends the stage. When this
 * object has no children left during play, it either finishes the whole game, adding both bonuses
 * and showing both effects, or clears the stage with a bonus and an extra life. Both paths clear
 * IsGameStart and destroy every object tagged Ball.
 */
using UnityEngine;

public class GameClear : MonoBehaviour
{
    Transform myTransform; //ブロックの親オブジェクトのTransform
    GameObject particleClear;
    GameObject particleGameClear;
    void Start()
    {
        myTransform = transform;
        //クリア花火エフェクト呼び出し
        particleClear = GameObject.Find("Particle Clear");
        // GameObject.Find only finds active objects, so both effect objects must be active when
        // the scene loads; they stay hidden here until a clear.
        particleClear.SetActive(false); //非表示にしておく
        particleGameClear = GameObject.Find("Particle GameClear");
        particleGameClear.SetActive(false); //非表示にしておく
    }

    // Update is called once per frame
    void Update()
    {
        //ゲーム中かつステージをクリアしていない状態で、ブロックがすべて消えたとき
        if (GameManager.IsGameStart & !GameManager.IsStageClear
            & (myTransform.childCount == 0))
        {
            // The game ends at any stageId at or above maxStageId; below that, the stage is simply
            // cleared.
            if (GameManager.maxStageId < GameManager.stageId + 1)
            {
                Debug.Log("Game Clear");
                //ボーナス加算
                int bonusPoint = GameManager.point1000 * GameManager.LifeBall;
                GameManager.OpenMsgPanel
                 ("Congratulations!!\nALL Clear !!\nBonus Point \n"
                   + bonusPoint.ToString() + " !!",
                   new Color32(160, 220, 190, 255));
                GameManager.Score += GameManager.point2000; //パーフェクト賞
                GameManager.Score += bonusPoint; //残機ボーナス加算:最終ボーナス
                GameManager.UpdateScoreDisp(); //スコアの表示を更新する
                GameManager.IsGameClear = true; //ゲームクリアフラグを立てる
                // Clearing IsGameStart makes the check above false from the next frame on, so the
                // bonuses are added only once.
                GameManager.IsGameStart = false; //ゲームをクリアしたのでゲーム開始フラグを消す
                GameManager.AudioGameClear();
                particleClear.SetActive(true); //花火エフェクト
                particleGameClear.SetActive(true); //ゲームクリアエフェクト
            }
            else //ステージクリア
            {
                Debug.Log("Stage Clear");
                GameManager.OpenMsgPanel("Clear!\nBonus! +●\nClick Next Stage.");
                GameManager.Score += GameManager.point1000; //ステージクリアボーナス加算
                GameManager.IsStageClear = true; //ステージクリアフラグを立てる
                GameManager.IsGameStart = false; //ステージをクリアしたのでゲーム開始フラグを消す
                GameManager.AudioStageClear(); //ステージクリアBGM再生
                GameManager.LifeBall++; //残機更新
                GameManager.UpdateLifeDisp(); //残機の表示を更新する
                GameManager.UpdateScoreDisp(); //スコアの表示を更新する
                particleClear.SetActive(true); //ステージクリアエフェクトを表示する
            }
            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            foreach (GameObject myBall in balls)
            {
                Destroy(myBall);//残っているボールを消す
            }
        }
    }
}
