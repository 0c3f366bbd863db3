/*
 * Handles the pause, restart and high-score-clear buttons. Pause and restart switch on whether
 * Time.timeScale is 0, and the restart button is shown only while paused. The clear button wipes
 * the saved scores only after ten clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public GameObject ReStBtn; //リスタートボタン
    internal static bool IsStatusOpen; //StatusPanelを開くフラグ
    int ClearCount; //間違ってハイスコアリセットしないように、何回も押さないといけないタイミングをはかる
    // Start is called before the first frame update
    void Start()
    {
        //リスタートボタンを非表示
        if (ReStBtn != null)
        {
            ReStBtn.SetActive(false);
        }

        //ハイスコア・クリアボタン用カウント
        ClearCount = 0;
    }

    /// <summary>
    /// The IsPauseAble gate applies in both directions, so it can block resuming as well as
    /// pausing.
    /// </summary>
    public void PauseButton_Click()
    {
        //ポーズボタンをクリックでリスタートボタン出す
        if (!GameManager.IsPauseAble())
        {
            return;//ポーズ可能条件を満たすまで処理を実行しない
        }

        //ポーズとリスタートボタンを切り替える
        if (Time.timeScale == 0)
        {
            ReStBtn.SetActive(false);
            GameManager.ReStart();
            return;
        }
        else
        {
            ReStBtn.SetActive(true);
            GameManager.Pause();
        }
    }
    public void ReStartButton_Click()
    {
        //本当のポーズの時だけ使える
        if (Time.timeScale == 0)
        {
            ReStBtn.SetActive(false);
            GameManager.ReStart();
        }
    }

    //ステータス画面でしか使わない
    public void HSClearButton_Click()
    {
        // ClearCount is per instance and is reset only by Start or by reaching 10, so the ten
        // clicks need not be consecutive in time. The tenth click zeroes three saved keys and sets
        // the static IsStatusOpen flag.
        ClearCount++; //10回クリックしないとクリア処理しないタイミング
        if (ClearCount >= 10)
        {
            //保存データ削除（主にハイスコア用）
            PlayerPrefs.SetInt("HightScore", 0);//セーブデータ
            GameStartDirector.StartHightScore = 0;
            ClearCount = 0;
            IsStatusOpen = true; //フラグを立てる
            PlayerPrefs.SetInt("LastScore", 0);
            PlayerPrefs.SetInt("GameClearCount", 0);
        }
    }
}
