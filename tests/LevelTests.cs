/*
 * Checks the level data loaded at start, building a board from a level file with PlayLevel, and
 * the pack-two guide counter kept in PlayerPrefs across reloads of one folder.
 */
using Example;
using UnityEngine;
using Xunit;

// Level packs, saved progress, playing a level, guides.
public class LevelTests
{
    [Fact]
    public void StartLoadsThePacksAndTheSelectionDefaults()
    {
        Scene scene = Play.Fresh();
        Assert.Equal(9, scene.data.levels.Length);
        Assert.Equal(scene.data.levels.Length, scene.data.data.Length);
        Assert.Equal(0, scene.data.LevelSelection);
        Assert.True(scene.data.ifAskReview);
        Assert.Equal(10, scene.data.activedLight.Length);
        Assert.True(scene.data.IsUnlocked(0, 0));
        Assert.False(scene.data.IsUnlocked(0, 1));
        // Only level 0 of pack 0 starts unlocked, and pack index 9 lies past the nine loaded
        // packs.
        Assert.False(scene.data.IsUnlocked(9, 0));
    }

    [Fact]
    public void PlayLevelBuildsTheFileBoardClearsThePanelsAndLabelsTheLevel()
    {
        Scene scene = Play.Fresh();
        // GameOver is shown first so the test can see PlayLevel hide it.
        scene.builder.gameover.SetActive(true);
        scene.Do("tap PlayLevel 0 1");
        Assert.Equal("....\n....\n....\n221.\n1121\n", scene.BoardText());
        Assert.Equal("Meadow-2", scene.Label("LevelLabel"));
        Assert.False(scene.Showing("GameOver"));
        Assert.True(scene.objects["StartHint"].GetComponent<tk2dUIItem>().enabled);
        // numberInPlay counts the non-empty cells: 3 in 221 plus 4 in 1121 makes 7.
        Assert.Equal(7, scene.board.numberInPlay);
    }

    [Fact]
    public void APackTwoBoardShowsItsGuideUntilItsCounterReachesFive()
    {
        string folder = Play.NewFolder();
        Scene scene = Scene.Load(folder).Do("tap PlayLevel 2 0", "swipe 2 0 up");
        Assert.True(scene.Showing("LevelClear"));
        // Clearing the level sets Guide2 to 1. A reload resumes pack 2 with the guide on, and once
        // Guide2 is 5 the guide stays off.
        Assert.Equal(1, PlayerPrefs.GetInt("Guide2"));

        scene = Scene.Load(folder);
        Assert.Equal(2, scene.builder.package);
        Assert.True(scene.objects["Guide2"].GetComponent<tk2dUIToggleButton>().IsOn);

        PlayerPrefs.SetInt("Guide2", 5);
        scene = Scene.Load(folder);
        Assert.False(scene.objects["Guide2"].GetComponent<tk2dUIToggleButton>().IsOn);
    }
}
