/*
 * Checks the title scene: saved scores and stars, the Start object, the opening fade, the
 * high-score clear button and the banner status line. Each test starts from the title that
 * SceneTest's constructor opens, with all three saved values at 0.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : SceneTest
{
    [Fact]
    public void TitleShowsSavedScoresAndStarsAndOnlyTheStartObjectStarts()
    {
        // With a clear count of 0 only Star0 exists; a count of 23 replaces it with Star1 and
        // Star2, whose sprites are 2 and 3 wide.
        Assert.NotNull(GameObject.Find("Star0"));
        Assert.Null(GameObject.Find("Star1"));

        Open(300, 120, 23);
        Assert.Equal("Hight Score:300", Text("HightScoreText"));
        Assert.Equal("Last Score:120", Text("LastScoreText"));
        Assert.Null(GameObject.Find("Star0"));
        Assert.Equal(2, GameObject.Find("Star1").GetComponent<SpriteRenderer>().size.x);
        Assert.Equal(3, GameObject.Find("Star2").GetComponent<SpriteRenderer>().size.x);

        // A click at y 600 misses the Start object and stays on the title, and only y 300 opens
        // the play scene.
        Run("click 450 600");
        Assert.Equal("StartScene", Scene);
        Run("click 450 300");
        Assert.Equal("PlayScene", Scene);
    }

    [Fact]
    public void FadeTakesTheImageFromBlackToClearOverItsDuration()
    {
        Image black = GameObject.Find("Fade").GetComponent<Image>();
        Assert.True(black.color.a > 0.95f);
        // After 29 frames the alpha is about half, and after 60 frames it reaches 0.
        Run("wait 29");
        Assert.Equal(0.5f, black.color.a, 0.02f);
        Run("wait 31");
        Assert.Equal(0, black.color.a);
    }

    [Fact]
    public void HighScoreClearTakesTenPresses()
    {
        Open(500, 200, 5);
        // Nine presses leave the scores saved, and the tenth clears all three keys and the static
        // StartHightScore.
        for (int i = 0; i < 9; i++)
        {
            Run("press HSClear");
        }
        Assert.Equal(500, PlayerPrefs.GetInt("HightScore"));

        Run("press HSClear");
        Assert.Equal(0, PlayerPrefs.GetInt("HightScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameClearCount"));
        Assert.Equal(0, GameStartDirector.StartHightScore);
    }

    [Fact]
    public void BannerLoadsOnTheFirstVisitAndTheSdkIsInitialisedOnce()
    {
        // InfoText stays empty until the status flag is set, and one frame later it reports the
        // banner and load state and marks the SDK as initialised.
        Assert.Equal("", Text("InfoText"));
        ButtonManager.IsStatusOpen = true;
        Run("wait 1");
        Assert.Equal("BnAdLoaded:True  AdLoadedStatus:True", Text("InfoText"));
        Assert.True(CommonData.IsAdMobInit);

        // A later visit makes no banner, so nothing writes the line.
        Program.Open();
        Run("wait 1");
        Assert.Equal("", Text("InfoText"));
    }

    [Fact]
    public void ResetTextEmptiesItsText()
    {
        // The title opens with ResetText empty.
        Assert.Equal("", GameObject.Find("ResetText").GetComponent<Text>().text);
    }
}
