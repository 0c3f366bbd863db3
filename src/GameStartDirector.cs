/*
 * Drives the start scene. It shows the saved high and last scores, highlights a new high score
 * since the session's first visit and draws the clear count as two rows of stars. Clicking a 2D
 * collider tagged Start loads the play scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameStartDirector : MonoBehaviour
{
    internal static int StartHightScore { get; set; } = 0;

    private static string keyHightScore { get; set; } = "HightScore";
    private static string keyLastScore { get; set; } = "LastScore";
    private static string keyGameClearCount { get; set; } = "GameClearCount";

    public int HightScore { get; set; }
    public int LastScore { get; set; }
    public int GameClearCount { get; set; }
    public TMP_Text txtPaly;
    public TMP_Text txtHightScoreInfo;
    public TMP_Text txtLastScoreInfo;

    public GameObject Star0;
    public GameObject Star1;
    public GameObject Star2;

    void Start()
    {
        Debug.Log("Game Open");

        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 10;

        HightScore = PlayerPrefs.GetInt(keyHightScore);
        LastScore = PlayerPrefs.GetInt(keyLastScore);
        GameClearCount = PlayerPrefs.GetInt(keyGameClearCount);

        txtHightScoreInfo.text = "Hight Score:" + HightScore.ToString();
        txtLastScoreInfo.text = "Last Score:" + LastScore.ToString();

        // StartHightScore is static, so it keeps the high score seen on the first visit this
        // session. While it is 0 it is re-read instead of compared. On later visits, a higher
        // saved score is highlighted and becomes the new baseline.
        if (StartHightScore == 0)
        {
            StartHightScore = PlayerPrefs.GetInt(keyHightScore);
        }
        else
        {
            if (StartHightScore < HightScore)
            {
                StartHightScore = HightScore;

                txtHightScoreInfo.color = new Color32(255, 200, 0, 255);
                txtHightScoreInfo.text = "New Hight Score! " + HightScore.ToString();
            }
        }

        // The clear count is split into tens and ones, and each digit sets one star sprite's
        // width. For example, 23 clears give widths 2 and 3, and 0 clears show only Star0.
        int seiseki = GameClearCount / 10;
        int syurin = GameClearCount % 10;

        if ((seiseki + syurin) == 0)
        {
            Star0.SetActive(true);
            Star1.SetActive(false);
            Star2.SetActive(false);
        }
        else
        {
            Star0.SetActive(false);
            Star1.SetActive(true);
            Star2.SetActive(true);

            Star1.GetComponent<SpriteRenderer>().size = new Vector2(seiseki, 1);
            Star2.GetComponent<SpriteRenderer>().size = new Vector2(syurin, 1);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D collition2d = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

            if (collition2d)
            {
                if (collition2d.tag.Equals("Start"))
                {
                    SceneManager.LoadScene("PlayScene");
                }
            }
        }
    }
}
