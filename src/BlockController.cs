/*
 * Scores and removes a block when something collides with it. Blocks whose name starts with
 * Block13 need two hits and turn pale on the first, while every other block goes on the first hit.
 * Blocks named Block01 also grant 500 points, an extra life and a new ball.
 */
using UnityEngine;

public class BlockController : MonoBehaviour
{
    int count;  //何回当たったかの回数

    // Start is called before the first frame update
    void Start()
    {

    }

    //ボールがブロックに当たったら発生する
    void OnCollisionEnter(Collision collision)
    {
        count++;
        //Block13 青ブロックの時、2回当たったら破壊する
        if (this.gameObject.name.StartsWith("Block13"))
        {
            // count is kept per block instance, so on the first hit it is 1 and the else branch
            // recolors the block. The second hit scores 200 and removes the block.
            if (count == 2)
            {
                GameManager.Score += GameManager.point200;
                GameManager.UpdateScoreDisp(); //スコアの表示を更新する
                Destroy(gameObject);
                GameManager.PlayBlockParticle(gameObject);
            }
            else
            {
                //1回ボールが当たったら、薄い青色になる
                this.gameObject.GetComponent<Renderer>().material.color = new Color32(239, 240, 245, 255);
            }
        }
        else
        {
            GameManager.Score += GameManager.point100;
            GameManager.UpdateScoreDisp(); //スコアの表示を更新する
            // Destroy takes effect at the end of the frame, so the Block01 bonus below still runs
            // after this.
            Destroy(gameObject);
            GameManager.PlayBlockParticle(gameObject);
        }

        //Block1に衝突したらボール1個+出現:特典
        if (this.gameObject.name.StartsWith("Block01"))
        {
            GameManager.AudioItemGet();
            GameManager.Score += GameManager.point500;
            GameManager.LifeBall++; //残機を増やす
            GameManager.UpdateScoreDisp(); //スコアの表示を更新する
            GameManager.UpdateLifeDisp(); //残機数の表示を更新する
            GameManager.CreateBall(); //ボールを新たに１個追加する
        }
    }

}
