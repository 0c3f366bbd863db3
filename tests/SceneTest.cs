using System;
using System.Linq;
using Assets.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens the example's title with the scripts' shared state and saved data put back to
/// a first start, then drives the scenes through the example's commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        GameManager.IsGameStart = false;
        GameManager.IsGameOver = false;
        GameManager.IsGameClear = false;
        GameManager.IsPlayOut = false;
        GameManager.IsStageClear = false;
        GameManager.IsPause = false;
        GameManager.Score = 0;
        GameManager.stageId = 0;
        GameManager.LifeBall = 3;
        GameStartDirector.StartHightScore = 0;
        ButtonManager.IsStatusOpen = false;
        CommonData.IsAdMobInit = false;
        Time.timeScale = 1;
        Open(0, 0, 0);
    }

    /// <summary>
    /// Saves the high score, last score and clear count, then opens the title.
    /// </summary>
    protected static void Open(int hightScore, int lastScore, int clearCount)
    {
        PlayerPrefs.SetInt("HightScore", hightScore);
        PlayerPrefs.SetInt("LastScore", lastScore);
        PlayerPrefs.SetInt("GameClearCount", clearCount);
        Program.Open();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<TMP_Text>().text;
    protected static GameObject[] Balls => GameObject.FindGameObjectsWithTag("Ball");
    protected static Rigidbody Ball => Balls[0].GetComponent<Rigidbody>();
    protected static Color Html(int rgb) => new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1);
    protected static AudioSource Music => GameObject.Find("GameManager").GetComponent<AudioSource>();

    /// <summary>
    /// Taps the title's Start object, then inside the walls, so a ball is in play.
    /// </summary>
    protected static void Play() => Run("click 450 300", "click 450 600");

    protected static GameObject Block(float x, float y) => GameObject.FindGameObjectsWithTag("Block")
        .First(block => Math.Abs(block.transform.position.x - x) < 0.05f && Math.Abs(block.transform.position.y - y) < 0.05f);

    /// <summary>
    /// Puts the ball in play at a place with a velocity, then runs the frames.
    /// </summary>
    protected static void Send(Vector3 position, Vector3 velocity, int frames)
    {
        Ball.transform.position = position;
        Ball.velocity = velocity;
        Run("wait " + frames);
    }

    /// <summary>
    /// The ball hits the block from below (side -1) or above (side 1) in the next frame and
    /// bounces clear of it in the one after.
    /// </summary>
    protected static void Hit(GameObject block, float side) =>
        Send(block.transform.position + new Vector3(0, side * 0.45f, 0), new Vector3(0, -side * 15, 0), 2);

    /// <summary>
    /// The ball falls onto the bottom wall in the next frame.
    /// </summary>
    protected static void Drop() => Send(new Vector3(0, -7.2f, 0), new Vector3(0, -15, 0), 1);

    protected static void ClearBlocks()
    {
        foreach (GameObject block in GameObject.FindGameObjectsWithTag("Block"))
        {
            UnityEngine.Object.Destroy(block);
        }
        Run("wait 2");
    }
}
