/*
 * Handles a ball that collides with the object this script is on. Each collision costs one life.
 * The game then either ends or, once no ball remains active, waits for a click to relaunch. All
 * game state lives in GameManager's static flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;

public class GameOver : MonoBehaviour
{
    private DateTime stTime { get; set; } = DateTime.MinValue;

    private bool IsWait { get; set; }

    public GameObject ball;
    private GameObject WallBottom;
    private GameObject WallTop;

    // Start is called before the first frame update
    void Start()
    {
        WallBottom = GameObject.Find("Wall_Bottom");
        WallTop = GameObject.Find("Wall_Top");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The object is deactivated first because Destroy is deferred to the end of the frame.
    /// Otherwise the active-ball check below could still count it.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        collision.gameObject.SetActive(false);

        GameManager.LifeBall -= 1;

        PlayOutOrGameOver();

        Destroy(collision.gameObject);
    }

    private void PlayOutOrGameOver()
    {
        // Example: LifeBall 1 drops to 0 here, so the game-over branch runs, and the interstitial
        // request flag is set one second later.
        if (GameManager.LifeBall <= 0)
        {
            Debug.Log("Game Over");

            GameManager.IsGameOver = true;
            GameManager.IsGameStart = false;

            GameManager.OpenMsgPanel("Game Over !", new Color32(255, 132, 47, 255));
            GameManager.AudioGameOver();

            GameManager.UpdateLifeDisp();

            if (GoogleAdMob_Manager.IsGoogleAdMob)
            {
                if (GoogleAdMob_Manager.IsInterstitialAd)
                {
                    Invoke("DispAd", 1.0f);
                }
            }

        }
        else
        {
            Debug.Log("Ball Out");

            GameManager.UpdateLifeDisp();

            // If other balls are still in play, the round goes on and no prompt is shown.
            bool hasActive = GameObject.FindGameObjectsWithTag("Ball").Where(x => x.activeSelf == true).Any();

            if (hasActive)
            {
                return;
            }

            Debug.Log("Play Out");

            GameManager.OpenMsgPanel("Click Start.");

            GameManager.AudioGameOut();            

            GameManager.IsPlayOut = true;
        }
    }

    private void DispStart()
    {
        SceneManager.LoadScene("StartScene");
    }

    private void DispAd()
    {
        GoogleAdMob_Manager.IsInters = true;
    }
}
