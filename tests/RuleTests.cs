/*
 * Checks single game rules: how a stage string fills the block grid, how a wall bounce resets the
 * ball's speed, where the play area's click edges lie, and how stage colours and music repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void InitMapReadsTheStageStringRowByRowAndStagesPast29ReadMap29()
    {
        BlockMap map = new GameObject("BlockMap").AddComponent<BlockMap>();
        // Read walks the grid with x = i % SizeX and y = i / SizeX, so its characters follow the
        // map string row by row.
        string Read() => string.Concat(Enumerable.Range(0, BlockMap.SizeX * BlockMap.SizeY).Select(i => map.mapArry[i % BlockMap.SizeX, i / BlockMap.SizeX]));

        map.InitMap(7);
        Assert.Equal(MapData.mapData7, Read());
        // Stage 30 is past the last map, so the grid must hold map 29.
        map.InitMap(30);
        Assert.Equal(MapData.mapData29, Read());
    }

    [Fact]
    public void SpeedCheckSetsTheVerticalSpeedToNineTenthsUpOrDown()
    {
        Play();
        // The x part is the direction (15, 5) scaled to speed 15, about 14.23, and the wall flips
        // its sign; the y part becomes 13.5, nine tenths of 15, keeping the incoming sign.
        float across = 15 * 15 / (float)System.Math.Sqrt(15 * 15 + 5 * 5);
        Send(new Vector3(5.7f, 0, 0), new Vector3(15, 5, 0), 1);
        Assert.Equal(-across, Ball.velocity.x, 0.01f);
        Assert.Equal(13.5f, Ball.velocity.y, 0.01f);

        Send(new Vector3(5.7f, 0, 0), new Vector3(15, -5, 0), 1);
        Assert.Equal(-across, Ball.velocity.x, 0.01f);
        Assert.Equal(-13.5f, Ball.velocity.y, 0.01f);
    }

    [Fact]
    public void ClicksOnAWallsCentreLineAreOutsideThePlayArea()
    {
        // y 1181.25 and 18.75 lie on the walls' centre lines and count as outside, while 1181, a
        // quarter pixel inside, serves a ball.
        Run("click 450 300", "click 450 1181.25", "click 450 18.75");
        Assert.Empty(Balls);
        Run("click 450 1181");
        Assert.Single(Balls);
    }

    [Fact]
    public void StageColoursRepeatEveryTwelveStagesAndMusicEveryTen()
    {
        // 13 mod 10 = 3 picks the track ending in d, and 13 mod 12 = 1 picks the colour.
        GameManager.stageId = 13;
        Run("click 450 300");
        Assert.Equal(Html(0x1E4B46), Camera.main.backgroundColor);
        Assert.Equal("SoundGamePlay_d", Music.clip.name);

        GameManager.stageId = 30;
        // Going back to the title makes the play scene read the new stageId; there 30 mod 10 = 0
        // gives the track ending in a, the same as stage 0.
        Program.Open();
        Run("click 450 300");
        Assert.Equal(Html(0x00426D), Camera.main.backgroundColor);
        Assert.Equal("SoundGamePlay_a", Music.clip.name);
    }
}
