/*
 * Runs the play scene of a ball-and-paddle game. It copies the inspector's UI, audio and ball
 * references into static fields, so other scripts, such as GameOver, can call its static helpers
 * for sounds, messages, ball spawning and score display. Static flags (IsGameStart, IsGameOver,
 * IsPlayOut, IsStageClear, IsGameClear) carry the game state across scene reloads. Update polls
 * those flags each frame to start play, relaunch after a lost ball, advance a stage or return to
 * the start scene. Scores and the clear count persist through PlayerPrefs, and stageId selects
 * each stage's music and colours.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    enum GameStatus
    {
        GameOver,
        GameClear,
        PlayOut,
        StageClear
    }

    /// <summary>
    /// Scene references set in the inspector. Start copies them into the static fields below, so
    /// the static helpers only work after a GameManager's Start has run in the current scene.
    /// </summary>
    public TextMeshProUGUI ScoreText;
    public TextMeshProUGUI LifeText;
    public TextMeshProUGUI MessageText;
    public GameObject MessagePanel;

    /// <summary>
    /// These static copies are overwritten by every Start, so they point at the UI of the most
    /// recently started play scene.
    /// </summary>
    internal static TextMeshProUGUI txtScore;
    internal static TextMeshProUGUI txtLife;
    internal static TextMeshProUGUI txtMessage;
    internal static GameObject pnlMessage;

    public GameObject gameBall;
    public static GameObject ball;

    /// <summary>
    /// Clips assigned in the inspector. SetBGM chooses one of the ten SoundGamePlay clips as the
    /// background track for each stage.
    /// </summary>
    public AudioClip SoundPaddle;
    public AudioClip SoundBlock;
    public AudioClip SoundGameClear;
    public AudioClip SoundGameOver;
    public AudioClip SoundPlayOut;
    public AudioClip SoundStageClear;
    public AudioClip SoundItemGet;
    public AudioClip SoundWait;
    public AudioClip SoundGamePlay_a;
    public AudioClip SoundGamePlay_b;
    public AudioClip SoundGamePlay_c;
    public AudioClip SoundGamePlay_d;
    public AudioClip SoundGamePlay_e;
    public AudioClip SoundGamePlay_f;
    public AudioClip SoundGamePlay_g;
    public AudioClip SoundGamePlay_h;
    public AudioClip SoundGamePlay_i;
    public AudioClip SoundGamePlay_j;



    /// <summary>
    /// Static clip handles used by the static Audio* methods. S_GamePlay holds the track that
    /// SetBGM picked for the current stage.
    /// </summary>
    public static AudioClip S_Paddle;
    public static AudioClip S_Block;
    public static AudioClip S_GameClear;
    public static AudioClip S_GameOver;
    public static AudioClip S_PlayOut;
    public static AudioClip S_StageClear;
    public static AudioClip S_ItemGet;
    public static AudioClip S_Wait;
    public static AudioClip S_GamePlay;
    /// <summary>
    /// One AudioSource both loops the background track and plays every one-shot effect, so Stop or
    /// Pause on it affects both.
    /// </summary>
    private static AudioSource aud;

    /// <summary>
    /// The game-state flags are static, so they survive SceneManager.LoadScene. A flag still set
    /// when PlayScene reloads changes what the new Start does; for example, IsGameStart skips the
    /// start prompt.
    /// </summary>
    internal static bool IsGameStart = false;
    internal static bool IsGameOver = false;
    internal static bool IsGameClear = false;
    internal static bool IsPlayOut = false;
    internal static bool IsStageClear = false;

    /// <summary>
    /// Pause sets this and ReStart clears it. While it is true, clicks neither start play nor
    /// relaunch a ball.
    /// </summary>
    public static bool IsPause;

    /// <summary>
    /// This is per instance, so it resets to false whenever the play scene reloads. It keeps
    /// GameClearCount from being incremented every frame while IsGameClear stays true.
    /// </summary>
    private bool IsGameClearCountSave { get; set; }
    /// <summary>
    /// PlayerPrefs key names. GameStartDirector reads the same keys to show the scores.
    /// </summary>
    private static string keyHightScore { get; set; } = "HightScore";
    private static string keyLastScore { get; set; } = "LastScore";
    private static string keyGameClearCount { get; set; } = "GameClearCount";


    /// <summary>
    /// Each UpdateScoreDisp call copies Score into LastScore and raises HightScore when Score
    /// exceeds it. InitGame, GameEnd and OnApplicationQuit write both to PlayerPrefs.
    /// </summary>
    public static int Score { get; set; } = 0;
    public static int HightScore { get; set; } = 0;
    public static int LastScore { get; set; } = 0;
    public static int GameClearCount { get; set; } = 0;

    public static int point100 = 100;
    public static int point200 = 200;
    public static int point500 = 500;
    public static int point1000 = 1000;
    public static int point2000 = 2000;

    /// <summary>
    /// Stages run from startStageId to maxStageId (0 to 29). SetBackGroundColor and SetBGM have
    /// explicit cases for exactly that range.
    /// </summary>
    private static int startStageId = 0;
    public static int stageId = startStageId;
    public static int maxStageId = 29;

    /// <summary>
    /// InitGame restores this life count, and so does Start after a game over. GameOver decrements
    /// LifeBall for each ball lost.
    /// </summary>
    private static int DefaultBallCount { get; } = 3;
    public static int LifeBall = DefaultBallCount;

    private GameObject particleBackground;
    /// <summary>
    /// One shared particle object, which PlayBlockParticle repositions and restarts for each block.
    /// </summary>
    private static GameObject BlockParticle;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs on every load of the play scene, including the reload after a stage clear, so
        // all per-stage setup happens here.
        Debug.Log("Stage Start:" + stageId.ToString());
        // With vSync off, targetFrameRate takes effect. GameStartDirector sets 10 for the start
        // scene, and this raises it to 180 for play.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 180;

        // The static copies must be filled before AudioGamePlay, UpdateScoreDisp and the message
        // helpers run below, because those read only the static fields.
        ball = gameBall;

        S_Paddle = SoundPaddle;
        S_Block = SoundBlock;
        S_GameClear = SoundGameClear;
        S_GameOver = SoundGameOver;
        S_PlayOut = SoundPlayOut;
        S_StageClear = SoundStageClear;
        S_ItemGet = SoundItemGet;
        S_Wait = SoundWait;
        // Picks this stage's loop; for example, stageId 13 gets SoundGamePlay_d.
        S_GamePlay = SetBGM(stageId);

        txtLife = LifeText;
        txtMessage = MessageText;
        pnlMessage = MessagePanel;
        txtScore = ScoreText;

        aud = GetComponent<AudioSource>();
        aud.volume = 0.5f;

        AudioGamePlay();

        SetBackGroundColor(stageId);

        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run starts with
        // all three values at 0.
        HightScore = PlayerPrefs.GetInt(keyHightScore);
        LastScore = PlayerPrefs.GetInt(keyLastScore);
        GameClearCount = PlayerPrefs.GetInt(keyGameClearCount);

        UpdateScoreDisp();

        // If IsGameStart is still true, the scene was reloaded mid-game (for example after a stage
        // clear), so the ball launches at once instead of waiting for a click.
        if (IsGameStart)
        {
            CloseMsgPanel();

            AudioPaddle();
            CreateBall();
        }
        else
        {
            OpenMsgPanel("Click Start !");
        }

        // If IsGameOver survived the scene change, the flag is cleared and lives return to
        // DefaultBallCount before the display is refreshed below.
        if (IsGameOver)
        {
            IsGameOver = false;
            LifeBall = DefaultBallCount;
        }

        IsGameClear = false;

        UpdateLifeDisp();
        UpdateScoreDisp();

        // GameObject.Find only returns active objects, so both particle objects must be active
        // when the scene loads. BlockParticle is then hidden until PlayBlockParticle shows it.
        particleBackground = GameObject.Find("Background Particles");
        particleBackground.SetActive(true);

        BlockParticle = GameObject.Find("BlockParticle");
        BlockParticle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // During game over with interstitial ads on, the ad status decides what happens. Status 0
        // (ad closed) ends the game and returns to StartScene. Status 1 (ad showing) returns
        // early, which also skips the key toggles further down. Status -1 (no ad event yet) falls
        // through. With ads off, scores are saved and StartScene loads after one second.
        if (IsGameOver)
        {
            UpdateLifeDisp();

            if (GoogleAdMob_Manager.IsGoogleAdMob && GoogleAdMob_Manager.IsInterstitialAd)
            {
                int ad_status = GoogleAdMob_Interstitial.GetAdStatus();

                if (ad_status == 0)
                {
                    IsGameOver = false;

                    // Resets the shared status to -1 so that a later game over does not see this
                    // ad's closed state.
                    GoogleAdMob_Interstitial.SetAdStatusDefault();

                    GameEnd();

                    SceneManager.LoadScene("StartScene");
                }

                if (ad_status == 1)
                {
                    return;
                }
            }
            else
            {
                GameEnd();

                Invoke("DispStart", 1.0f);
            }
        }
        else if ((!IsGameStart & (!IsGameClear) && Input.GetMouseButtonDown(0) && IsPlayAreaClick() && !IsPause))
        {

            // Reached only when idle: the game is not started, not cleared and not paused, and the
            // left click lands inside the walls. This launches the first ball of the game.
            IsGameStart = true;

            CloseMsgPanel();

            UpdateLifeDisp();
            UpdateScoreDisp();

            AudioPaddle();

            CreateBall();
        }

        if (IsPlayOut)
        {
            // After a lost ball with lives left, a click inside the walls restores normal time and
            // spawns a new ball above the paddle.
            if (Input.GetMouseButtonDown(0) && IsPlayAreaClick() && !IsPause)
            {
                CloseMsgPanel();

                Time.timeScale = 1f;
                
                IsPlayOut = false;

                CreateBall();
            }
        }

        if (IsStageClear)
        {
            if (Input.GetMouseButtonDown(0) && IsPlayAreaClick())
            {
                // Advancing stageId before reloading PlayScene makes the new scene's Start pick
                // the next stage's colours and music. IsGameStart stays true, so that Start
                // launches the ball straight away.
                stageId++;

                CloseMsgPanel();

                Time.timeScale = 1f;

                IsStageClear = false;

                SceneManager.LoadScene("PlayScene");
            }
        }

        if (IsGameClear)
        {
            Debug.Log("Game Clear");

            if (!IsGameClearCountSave)
            {
                GameClearCount++;

                PlayerPrefs.SetInt(keyGameClearCount, GameClearCount);

                IsGameClearCountSave = true;
            }

            // Waits until the AudioSource reports that it has stopped, letting the clear sound
            // finish. It then resets the run and returns to the start scene.
            if (!aud.isPlaying)
            {
                InitGame();

                DispStart();
            }
        }

        // S toggles mute on the shared source, silencing music and effects together.
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (aud.mute)
            {
                aud.mute = false;
            }
            else
            {
                aud.mute = true;
            }
        }

        // P toggles the time scale directly, without touching IsPause or the audio as Pause and
        // ReStart do.
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (Time.timeScale == 0f)
            {
                Time.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 0f;
            }

        }


    }

    internal static void CloseMsgPanel()
    {
        txtMessage.text = string.Empty;
        pnlMessage.SetActive(false);
    }

    internal static void OpenMsgPanel(string message)
    {
        txtMessage.text = message;
        pnlMessage.SetActive(true);
    }

    /// <summary>
    /// The colour stays on the text afterwards, because the one-argument overload does not reset
    /// it.
    /// </summary>
    internal static void OpenMsgPanel(string message, Color32 color)
    {
        txtMessage.text = message;
        txtMessage.color = color;

        pnlMessage.SetActive(true);
    }

    /// <summary>
    /// Spawns a copy of the static ball prefab set in Start, placed 0.5 units above the object
    /// named Player.
    /// </summary>
    internal static void CreateBall()
    {
        Debug.Log("Ball Create");

        GameObject playerBlock = GameObject.Find("Player");

        Vector3 createPosition = new Vector3(playerBlock.transform.position.x, playerBlock.transform.position.y + 0.5f, playerBlock.transform.position.z);

        Instantiate(ball, createPosition, new Quaternion());
    }

    /// <summary>
    /// Shows one ● per remaining life: LifeBall 2 gives ●●, and zero or a negative count gives an
    /// empty line.
    /// </summary>
    internal static void UpdateLifeDisp()
    {
        string sLife = string.Empty;

        for (int i = 0; i < LifeBall; i++)
        {
            sLife = sLife + "●";
        }

        txtLife.text = sLife;
    }

    /// <summary>
    /// Besides drawing, this keeps HightScore and LastScore current. stageId is shown one-based, so
    /// stage 0 displays as Stage:1.
    /// </summary>
    internal static void UpdateScoreDisp()
    {
        if (HightScore < Score)
        {
            HightScore = Score;
        }

        txtScore.text = "Stage:" + (stageId + 1).ToString() + "   Score:" + Score.ToString() + "   HighScore:" + HightScore.ToString();

        LastScore = Score;
    }

    /// <summary>
    /// Full reset used after a game clear: it saves scores, zeroes Score, returns to the first
    /// stage and restores lives.
    /// </summary>
    internal static void InitGame()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);
        PlayerPrefs.SetInt(keyLastScore, LastScore);

        Score = 0;

        stageId = startStageId;

        LifeBall = DefaultBallCount;
    }

    /// <summary>
    /// Game-over reset: it saves scores and zeroes Score and stage but leaves LifeBall unchanged.
    /// Start restores the lives later if IsGameOver is still set.
    /// </summary>
    internal static void GameEnd()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);
        PlayerPrefs.SetInt(keyLastScore, LastScore);

        Score = 0;

        stageId = startStageId;
    }

    internal static void AudioPaddle()
    {
        aud.PlayOneShot(S_Paddle);
    }
    internal static void AudioBlock()
    {
        aud.PlayOneShot(S_Block);
    }
    internal static void AudioGameOut()
    {
        aud.PlayOneShot(S_PlayOut);
    }

    /// <summary>
    /// Stopping first halts the looping background track, so only the clear sound plays.
    /// </summary>
    internal static void AudioGameClear()
    {
        aud.Stop();
        aud.PlayOneShot(S_GameClear);
    }

    /// <summary>
    /// Stops the background loop, then starts the stage-clear and wait clips at the same moment, so
    /// they overlap.
    /// </summary>
    internal static void AudioStageClear()
    {
        aud.Stop();
        aud.PlayOneShot(S_StageClear);
        aud.PlayOneShot(S_Wait);
    }

    internal static void AudioGameOver()
    {
        aud.Stop();
        aud.PlayOneShot(S_GameOver);
    }

    internal static void AudioItemGet()
    {
        aud.PlayOneShot(S_ItemGet);
    }

    /// <summary>
    /// Loops the stage track chosen in Start at half volume.
    /// </summary>
    internal static void AudioGamePlay()
    {
        aud.clip = S_GamePlay;
        aud.volume = 0.5f;
        aud.loop = true;
        aud.Play();
    }

    /// <summary>
    /// Plays the stage-clear audio, then waits one second of scaled time, so the wait stalls while
    /// timeScale is 0. It then restores time and loads the next stage, as the click path in Update
    /// does.
    /// </summary>
    IEnumerator CorStageClear()
    {
        AudioStageClear();

        yield return new WaitForSeconds(1.0f);

        CloseMsgPanel();

        IsStageClear = false;
        Time.timeScale = 1f;

        stageId++;
        SceneManager.LoadScene("PlayScene");
    }

    /// <summary>
    /// Saves scores on quit, so the latest high score survives even when neither a game over nor a
    /// clear was reached.
    /// </summary>
    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);
        PlayerPrefs.SetInt(keyLastScore, LastScore);
    }

    private void DispStart()
    {
        SceneManager.LoadScene("StartScene");
    }

    /// <summary>
    /// Converts the click to world space and accepts it only if it lies strictly between the
    /// transform positions of the four named walls. Only those positions are compared, not the
    /// walls' bounds.
    /// </summary>
    private bool IsPlayAreaClick()
    {
        Vector2 mouseDownPosition = Input.mousePosition;
        Vector3 tapPoint = Camera.main.ScreenToWorldPoint(mouseDownPosition);

        GameObject wallTop = GameObject.Find("Wall_Top");
        GameObject wallRight = GameObject.Find("Wall_Right");
        GameObject wallLeft = GameObject.Find("Wall_Left");
        GameObject wallBottom = GameObject.Find("Wall_Bottom");

        if ((wallLeft.transform.position.x < tapPoint.x) && (tapPoint.x < wallRight.transform.position.x) &&
            (wallBottom.transform.position.y < tapPoint.y) && (tapPoint.y < wallTop.transform.position.y))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Undoes Pause: restores time, clears IsPause and resumes the audio from where it stopped.
    /// </summary>
    internal static void ReStart()
    {
        Time.timeScale = 1f;
        IsPause = false;
        aud.UnPause();
    }

    internal static void Pause()
    {
        IsPause = true;
        Time.timeScale = 0f;
        aud.Pause();
    }

    internal static bool IsPauseAble()
    {
        if ( !IsGameStart )
        {
            // ゲームスタートしてない時は、ポーズさせない
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves the shared particle object to the block and turns it off then on. Enabling it anew
    /// restarts its effect even if it was already showing.
    /// </summary>
    internal static void PlayBlockParticle(GameObject block)
    {
        BlockParticle.transform.position = block.transform.position;
        BlockParticle.SetActive(false);
        BlockParticle.SetActive(true);
    }

    /// <summary>
    /// Stages cycle through twelve colour pairs: within 0 to 29, id mod 12 picks the pair, so 13
    /// uses the same colours as 1, and any other id gets the default pair. The first colour goes to
    /// the main camera background and the second to the four walls and the Player object.
    /// </summary>
    private void SetBackGroundColor(int stageId)
    {
        string bgColor = string.Empty;
        string blockColor = string.Empty;

        switch (stageId)
        {
            case 0:
            case 12:
            case 24:
                bgColor = "#143250";
                blockColor = "#B4CDE1";
                break;
            case 1:
            case 13:
            case 25:
                bgColor = "#1E4B46";
                blockColor = "#B4E1D7";
                break;
            case 2:
            case 14:
            case 26:
                bgColor = "#555519";
                blockColor = "#E6F5AF";
                break;
            case 3:
            case 15:
            case 27:
                bgColor = "#6E4B19";
                blockColor = "#FFE6AA";
                break;
            case 4:
            case 16:
            case 28:
                bgColor = "#642832";
                blockColor = "#FAB4C3";
                break;
            case 5:
            case 17:
            case 29:
                bgColor = "#4B324B";
                blockColor = "#C8B4D7";
                break;
            case 6:
            case 18:
                bgColor = "#0F4150";
                blockColor = "#B4D7DC";
                break;
            case 7:
            case 19:
                bgColor = "#2D4B2D";
                blockColor = "#CDEBC3";
                break;
            case 8:
            case 20:
                bgColor = "#695A19";
                blockColor = "#FFFFB4";
                break;
            case 9:
            case 21:
                bgColor = "#733728";
                blockColor = "#FACDB4";
                break;
            case 10:
            case 22:
                bgColor = "#643241";
                blockColor = "#E1AFD7";
                break;
            case 11:
            case 23:
                bgColor = "#322D4B";
                blockColor = "#B4B4D7";
                break;
            default:
                bgColor = "#00426D";
                blockColor = "#6179E3";
                break;

        }

        // 背景色
        Color bgcol;
        ColorUtility.TryParseHtmlString(bgColor, out bgcol);
        Camera.main.backgroundColor = bgcol;

        // 枠色
        Color blockcol;
        ColorUtility.TryParseHtmlString(blockColor, out blockcol);
        MeshRenderer wTop = GameObject.Find("Wall_Top").GetComponent<MeshRenderer>();
        MeshRenderer wRight = GameObject.Find("Wall_Right").GetComponent<MeshRenderer>();
        MeshRenderer wLeft = GameObject.Find("Wall_Left").GetComponent<MeshRenderer>();
        MeshRenderer wBottom = GameObject.Find("Wall_Bottom").GetComponent<MeshRenderer>();

        wTop.material.color = blockcol;
        wRight.material.color = blockcol;
        wLeft.material.color = blockcol;
        wBottom.material.color = blockcol;

        // プレイヤーバー
        Renderer player = GameObject.Find("Player").GetComponent<Renderer>();
        player.material.color = blockcol;
    }

    /// <summary>
    /// Stages cycle through ten tracks: within 0 to 29, the id's last digit picks the clip (23
    /// gives SoundGamePlay_d). Any other id falls back to SoundGamePlay_a.
    /// </summary>
    private AudioClip SetBGM(int stageId)
    {
        AudioClip aclip;

        switch (stageId)
        {
            case 0:
            case 10:
            case 20:
                aclip = SoundGamePlay_a;
                break;
            case 1:
            case 11:
            case 21:
                aclip = SoundGamePlay_b;
                break;
            case 2:
            case 12:
            case 22:
                aclip = SoundGamePlay_c;
                break;
            case 3:
            case 13:
            case 23:
                aclip = SoundGamePlay_d;
                break;
            case 4:
            case 14:
            case 24:
                aclip = SoundGamePlay_e;
                break;
            case 5:
            case 15:
            case 25:
                aclip = SoundGamePlay_f;
                break;
            case 6:
            case 16:
            case 26:
                aclip = SoundGamePlay_g;
                break;
            case 7:
            case 17:
            case 27:
                aclip = SoundGamePlay_h;
                break;
            case 8:
            case 18:
            case 28:
                aclip = SoundGamePlay_i;
                break;
            case 9:
            case 19:
            case 29:
                aclip = SoundGamePlay_j;
                break;
            default:
                aclip = SoundGamePlay_a;
                break;

        }

        return aclip;
    }
}
