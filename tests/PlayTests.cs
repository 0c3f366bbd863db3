/*
 * Plays the game scene through SceneTest's command driver and checks scene objects, the static
 * GameManager state, saved PlayerPrefs and the active scene. Each test starts from the title with
 * the shared state cleared, and most click at 450 300 to enter the play scene. The ball is then
 * placed directly with Send, Hit or Drop, so each collision happens in a known frame. Block
 * positions are matched within 0.05 units, so the coordinates passed to Block must lie on a block
 * of the stage map.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void PlaySceneOpensWithTheStageLookAndStartsOnAClickInsideTheWalls()
    {
        // The click at 450 300 lands on the title's Start object and loads the play scene, and the
        // checks that follow cover the opening look before any ball exists.
        Run("click 450 300");
        Assert.Equal(Html(0x143250), Camera.main.backgroundColor);
        Assert.Equal(Html(0xB4CDE1), GameObject.Find("Wall_Top").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Html(0xB4CDE1), GameObject.Find("Player").GetComponent<Renderer>().material.color);
        Assert.Equal("SoundGamePlay_a", Music.clip.name);
        Assert.True(Music.isPlaying && Music.loop);
        // stageId is 0 here, yet the label reads Stage:1, so the shown number is the index plus
        // one.
        Assert.Equal("Stage:1   Score:0   HighScore:0", Text("ScoreText"));
        Assert.Equal("●●●", Text("LifeText"));
        Assert.Equal("Click Start !", Text("MessageText"));

        // A click at y 1195 falls outside the walls and serves no ball, while the click at y 600
        // serves one and removes the message.
        Run("click 450 1195");
        Assert.Empty(Balls);
        Run("click 450 600");
        Assert.Single(Balls);
        Assert.Null(Text("MessageText"));
    }

    [Fact]
    public void BlocksMatchTheStageMap()
    {
        Run("click 450 300");
        string kinds = "123456789abcd";
        // Each non-zero map character becomes Block plus its one-based index in kinds, padded to
        // two digits; for example 'a' at index 9 gives Block10(Clone). Sorting both lists makes
        // the comparison ignore spawn order.
        string[] expected = MapData.mapData0.Where(c => c != '0').Select(c => "Block" + (kinds.IndexOf(c) + 1).ToString("00") + "(Clone)").OrderBy(name => name).ToArray();
        Assert.Equal(expected, GameObject.FindGameObjectsWithTag("Block").Select(block => block.name).OrderBy(name => name).ToArray());
        // Every spawned block must also be a child of the Blocks object.
        Assert.Equal(expected.Length, GameObject.Find("Blocks").transform.childCount);
    }

    [Fact]
    public void PaddleFollowsTheMouseOnlyInsideTheScreen()
    {
        Run("click 450 300", "move 150 600");
        Assert.Equal(-4, GameObject.Find("Player").transform.position.x, 0.001f);
        // Screen x 150 maps to world x -4, and x -50 is off the screen, so the paddle keeps its
        // last valid position.
        Run("move -50 600");
        Assert.Equal(-4, GameObject.Find("Player").transform.position.x, 0.001f);
    }

    [Fact]
    public void BallIsFasterFromStageSixTurnsAtTheSidesAndLeavesThePaddleAwayFromItsCentre()
    {
        // stageId 4 serves at vertical speed 15, and stageId 5, the sixth stage, serves at 16.
        GameManager.stageId = 4;
        Play();
        Assert.Equal(15, Ball.velocity.y);

        // The next stage opens with a ball already in play.
        GameManager.stageId = 5;
        UnityEngine.SceneManagement.SceneManager.LoadScene("PlayScene");
        Run("wait 1");
        Assert.Equal(16, Ball.velocity.y);

        // Placed at x 5.7 and moving right, the ball meets the right wall within one frame, so its
        // horizontal velocity turns negative.
        Send(new Vector3(5.7f, 0, 0), new Vector3(16, 5, 0), 1);
        Assert.True(Ball.velocity.x < 0);

        // The ball arrives straight down with no sideways speed at x 0.5, right of the paddle's
        // centre, and must leave upward and to the right.
        Send(new Vector3(0.5f, -5.5f, 0), new Vector3(0, -15, 0), 1);
        Assert.True(Ball.velocity.x > 0 && Ball.velocity.y > 0);
    }

    /// <summary>
    /// This is where the break effect was placed, so it can be compared with the broken block's
    /// position.
    /// </summary>
    private static Vector3 Particle => GameObject.Find("BlockParticle").transform.position;

    [Fact]
    public void BlockHitsScoreAndBreakBlocks()
    {
        Play();
        GameObject plain = Block(-2.3f, 1.92f);
        // One hit from below breaks this block and scores 100.
        Hit(plain, -1);
        Assert.False(plain);
        Assert.Equal(100, GameManager.Score);
        Assert.Equal(-2.3f, Particle.x, 0.05f);
        Assert.Equal(1.92f, Particle.y, 0.05f);

        GameObject tough = Block(-0.5f, 3.75f);
        // This block survives its first hit and scores nothing until the second hit breaks it,
        // which adds 200.
        Hit(tough, 1);
        Assert.True(tough);
        Assert.Equal(100, GameManager.Score);
        Hit(tough, 1);
        Assert.False(tough);
        Assert.Equal(300, GameManager.Score);
        Assert.Equal(3.75f, Particle.y, 0.05f);

        // Breaking this block adds 600, raises the lives to four and puts a second ball in play.
        Hit(Block(-4.1f, 3.14f), -1);
        Assert.Equal(900, GameManager.Score);
        Assert.Equal("●●●●", Text("LifeText"));
        Assert.Equal(2, Balls.Length);
    }

    [Fact]
    public void LostBallsCostLivesAndTheLastEndsTheGame()
    {
        // The saved high score of 50 is below the 100 this game reaches, so the end of the game
        // must record a new high score.
        Open(50, 0, 0);
        Play();
        Hit(Block(-2.3f, 1.92f), -1);
        // Losing the only ball costs one life, removes the ball and waits for a click to serve
        // again.
        Drop();
        Assert.Equal("●●", Text("LifeText"));
        Assert.Equal("Click Start.", Text("MessageText"));
        Assert.Empty(Balls);

        Run("click 450 600");
        Assert.Single(Balls);
        Drop();
        Run("click 450 600");
        // The third lost ball empties the life text and ends the game.
        Drop();
        Assert.Equal("Game Over !", Text("MessageText"));
        Assert.Equal("", Text("LifeText"));
        // The scores are saved one frame after the game ends.
        Run("wait 1");
        Assert.Equal(100, PlayerPrefs.GetInt("HightScore"));
        Assert.Equal(100, PlayerPrefs.GetInt("LastScore"));

        // 50 frames after that the play scene is still shown, and by 65 frames the title has
        // returned with the new high score.
        Run("wait 50");
        Assert.Equal("PlayScene", Scene);
        Run("wait 15");
        Assert.Equal("StartScene", Scene);
        Assert.Equal("New Hight Score! 100", Text("HightScoreText"));
    }

    [Fact]
    public void StageClearGivesABonusAndAClickOpensTheNextStage()
    {
        Play();
        // ClearBlocks destroys every block and then waits two frames for the clear to be noticed.
        ClearBlocks();
        Assert.StartsWith("Clear!", Text("MessageText"));
        // Clearing stage 1 from a score of 0 gives 1000, which also becomes the high score, and
        // one extra life.
        Assert.Equal("Stage:1   Score:1000   HighScore:1000", Text("ScoreText"));
        Assert.Equal("●●●●", Text("LifeText"));
        Assert.Empty(Balls);

        // The click opens the next stage with the score kept and a ball served.
        Run("click 450 600");
        Assert.Equal("Stage:2   Score:1000   HighScore:1000", Text("ScoreText"));
        Assert.Single(Balls);
    }

    [Fact]
    public void ClearingTheLastStageGivesTheFinalBonusAndGoesBackToTheTitle()
    {
        // stageId 29 is the last stage, and clearing it ends the game with a final score of 5000.
        GameManager.stageId = 29;
        Play();
        // The message is fetched before the clear because the game then moves to the title, where
        // GameObject.Find can no longer reach it.
        TMPro.TMP_Text message = GameObject.Find("GameManager").GetComponent<GameManager>().MessageText;
        ClearBlocks();
        Assert.StartsWith("Congratulations!!", message.text);
        Assert.Contains("3000", message.text);
        Assert.Equal(5000, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameClearCount"));
        Assert.Equal("StartScene", Scene);
        Assert.Equal(0, GameManager.Score);
        Assert.Equal("Last Score:5000", Text("LastScoreText"));
    }

    [Fact]
    public void PauseAndRestartButtonsAndThePKey()
    {
        // Pause pressed before any ball is served has no effect, and time keeps running.
        Run("click 450 300", "press Pause");
        Assert.Equal(1, Time.timeScale);

        // With a ball in play, Pause stops time and the music, and the ball keeps its position
        // through ten frames.
        Run("click 450 600", "press Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Music.isPlaying);
        Vector3 held = Balls[0].transform.position;
        Run("wait 10");
        Assert.Equal(held, Balls[0].transform.position);

        // ReStart resumes and hides its button, the next Pause shows the button again, and a
        // second Pause also resumes.
        Run("press ReStart");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Music.isPlaying);
        Assert.Null(GameObject.Find("ReStartButton"));

        Run("press Pause");
        Assert.NotNull(GameObject.Find("ReStartButton"));
        Run("press Pause");
        Assert.Equal(1, Time.timeScale);

        // The P key toggles the same pause.
        Run("key P");
        Assert.Equal(0, Time.timeScale);
        Run("key P");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheSKeyMutesAndUnmutes()
    {
        // The S key mutes the GameManager's music source and a second press unmutes it.
        Run("click 450 300", "key S");
        Assert.True(Music.mute);
        Run("key S");
        Assert.False(Music.mute);
    }

    [Fact]
    public void QuittingSavesTheScores()
    {
        Play();
        Hit(Block(-2.3f, 1.92f), -1);
        // Quitting in the middle of a game writes the current score as both the high score and the
        // last score.
        Engine.Quit();
        Assert.Equal(100, PlayerPrefs.GetInt("HightScore"));
        Assert.Equal(100, PlayerPrefs.GetInt("LastScore"));
    }
}
