/*
 * Tests drive a scene the way a player would, by passing text commands such as "tap <object>" and
 * "swipe x y direction" to Do. They then check the board, written as text rows, along with labels
 * and which objects are showing. Play.Fresh supplies the scene for most tests; the save test loads
 * one from a new folder so it can reload it later. Engine.Frame, Run and RunUntil advance time so
 * animations can be checked partway through and after they finish.
 */
using Example;
using UnityEngine;
using Xunit;

// Swipes, runs that clear, falling blocks, level clear, game over, next and replay.
public class PlayTests
{
    [Fact]
    public void ASwipeSwapsTheBlockWithItsNeighbourAndCountsTheMove()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 2", "swipe 2 0 right");
        Assert.Equal("....\n1...\n2...\n1...\n12.2\n", scene.BoardText());
        Assert.Equal("1", scene.Label("MoveLabel"));
        Assert.False(scene.controller.locked);
        // Starting the same level again sets the move counter back to zero.
        scene.Do("tap PlayLevel 0 2");
        Assert.Equal("0", scene.Label("MoveLabel"));
    }

    [Fact]
    public void EachCellsBlockIsDrawnAtItsCellAfterTheBuildASwapAFallAndAClear()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 2");
        AssertDrawnAtCells(scene);
        // Program.Run performs the swipe, and a single frame later the block moving from row 2 to
        // row 3 must still be partway there.
        Program.Run(scene, "swipe 0 2 up");
        Engine.Frame();
        float y = scene.board.matrix[0][3].transform.localPosition.y;
        Assert.True(y > 2 && y < 3, "the swapped block is drawn at " + y);
        // Waits up to 5 seconds for the board to reach the expected layout. The extra 0.6 seconds
        // after that lets the drawn blocks finish moving before their positions are checked.
        Assert.True(Engine.RunUntil(() => scene.BoardText() == "....\n....\n....\n....\n222.\n", 5f));
        Engine.Run(0.6f);
        AssertDrawnAtCells(scene);
        scene.Settle();
        Engine.Run(1f);
        Assert.Equal("....\n....\n....\n....\n....\n", scene.BoardText());
        AssertDrawnAtCells(scene);
    }

    /// <summary>
    /// Cells are indexed matrix[x][y], and each block must show the sprite "block" plus its type at
    /// local position (x, y, 0). This checks that animations finish exactly on whole cell
    /// positions.
    /// </summary>
    static void AssertDrawnAtCells(Scene scene)
    {
        for (int x = 0; x < scene.board.columns; x++)
            for (int y = 0; y < scene.board.rows; y++)
            {
                Block block = scene.board.matrix[x][y];
                Assert.Equal("block" + block.type, block.GetComponent<BoardBlock>().baseSprite.spriteName);
                Assert.True(block.transform.localPosition == new Vector3(x, y, 0), "cell " + x + "," + y + " is drawn at " + block.transform.localPosition);
            }
    }

    [Fact]
    public void RunsOfFourAndRunsAcrossAndDownClearTogether()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0");
        // In this test a single swipe makes both a row and a column, and everything except the 4
        // must clear in the same step.
        scene.Lay(".3..", ".3..", "42..", "2322").Do("swipe 1 0 up");
        Assert.Equal("....\n....\n....\n....\n4...\n", scene.BoardText());
    }

    [Fact]
    public void BlocksFallTwoCellsIntoTheGapsOfTwoClearedRows()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0");
        Program.Run(scene.Lay("4...", "1121", "2212"), "swipe 2 0 up");
        // Settle is given a limit of 1.5, and its result must be true for the test to go on.
        Assert.True(scene.Settle(1.5f));
        Assert.Equal("....\n....\n....\n....\n4...\n", scene.BoardText());
    }

    [Fact]
    public void ASwapIntoAnEmptyCellMovesTheBlockWithoutAFall()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0");
        scene.Lay("...1", "11.1").Do("swipe 3 1 left");
        Assert.Equal("....\n....\n....\n..1.\n11.1\n", scene.BoardText());
        Assert.False(scene.Showing("GameOver"));
    }

    [Fact]
    public void ClearingTheBoardEndsTheLevelAndSavesTheProgress()
    {
        Social.Reset();
        // A new folder keeps the saved progress apart from other tests. Loading it again later
        // proves that the unlock for pack 0, level 1 was written to disk.
        string folder = Play.NewFolder();
        Scene scene = Scene.Load(folder).Do("tap PlayLevel 0 0", "swipe 3 0 left");
        Assert.True(scene.Showing("LevelClear"));
        Assert.False(scene.objects["StartHint"].GetComponent<tk2dUIItem>().enabled);
        Assert.Equal(100.0, Social.achievements["level_1"]);
        // Engine.reports records outside calls, and clearing this level must add this exact entry.
        Assert.Contains("AppFlood.SpendPoints 5", Engine.reports);

        scene.Do("tap LevelClearEnd");
        Assert.False(scene.Showing("MoveStar0"));
        Assert.True(scene.Showing("HUDLevelClear"));

        scene.Do("tap PlayNext");
        Assert.Equal("Meadow-2", scene.Label("LevelLabel"));
        Assert.False(scene.Showing("LevelClear"));
        Assert.False(scene.Showing("HUDLevelClear"));
        Assert.True(Scene.Load(folder).data.IsUnlocked(0, 1));
    }

    [Fact]
    public void ADeadBoardEndsTheGame()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 1", "swipe 2 0 right");
        Assert.False(scene.Showing("GameOver"));
        // The first swipe leaves a playable board. The second leaves a single 1, which can no
        // longer match, so GameOver must appear.
        scene.Do("swipe 2 0 right");
        Assert.Equal("....\n....\n....\n....\n...1\n", scene.BoardText());
        Assert.True(scene.Showing("GameOver"));
        Assert.False(scene.objects["StartHint"].GetComponent<tk2dUIItem>().enabled);

        // Even after a game over, the challenge path can still produce a hint.
        scene.Do("tap PlayChallenge", "tap StartHint");
        Assert.NotNull(scene.builder.nowHint.oneHint);
    }

    [Fact]
    public void NextAfterAPacksLastLevelOpensTheNextPackAndResetReplays()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 2", "tap PlayNext");
        Assert.Equal("River-1", scene.Label("LevelLabel"));
        Assert.Equal("....\n....\n2...\n2...\n1211\n", scene.BoardText());

        // Reset restores both the starting layout and the move count after a move has been made.
        scene.Do("swipe 1 0 left", "tap Reset");
        Assert.Equal("0", scene.Label("MoveLabel"));
        Assert.Equal("....\n....\n2...\n2...\n1211\n", scene.BoardText());

        // Pressing Next from pack 8, level 1 leads back to Meadow-1.
        scene.Do("tap PlayLevel 8 1", "tap PlayNext");
        Assert.Equal("Meadow-1", scene.Label("LevelLabel"));
    }

    [Fact]
    public void EveryShippedLevelIsClearedByItsMoves()
    {
        Scene scene = Play.Fresh();
        for (int pack = 0; pack < scene.data.levels.Length; pack++)
            for (int level = 0; level < scene.data.levels[pack].Length; level++)
            {
                scene.Do("tap PlayLevel " + pack + " " + level);
                // Replays each level's stored moves in order, and every level must end on
                // LevelClear.
                foreach (Model.Move move in scene.data.levels[pack][level].moves)
                {
                    // The swipe direction comes from comparing positions, with x checked first.
                    // For example, a move from (1,0) to (1,1) becomes "up", and if x and y both
                    // stay the same it becomes "down".
                    string way = move.x2 > move.x1 ? "right" : move.x2 < move.x1 ? "left" : move.y2 > move.y1 ? "up" : "down";
                    scene.Do("swipe " + move.x1 + " " + move.y1 + " " + way);
                }
                Assert.True(scene.Showing("LevelClear"), "pack " + pack + " level " + level);
            }
    }
}
