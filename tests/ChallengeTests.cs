/*
 * Drives challenge mode and the social, leaderboard and store buttons with scene commands. It
 * checks the builder's pack and level, the saved user data and the ordered entries in
 * Engine.reports. Statics such as GPayUtil.paid, Common.isAdFree and GameManager.ChanelTag outlive
 * a scene, so tests set them first and put them back. Saved data lives in the data folder, so
 * loading a Scene again on the same folder reads what the earlier one stored.
 */
using Example;
using Lanroro;
using UnityEngine;
using Xunit;

// Challenge mode, leaderboard and achievements, the social and store buttons.
public class ChallengeTests
{
    [Fact]
    public void ChallengesTakePackEightInOrderThenAnOpenLevelOfPacksFourToSeven()
    {
        Scene scene = Play.Fresh();
        // Scoring all five levels of packs 4 to 7 opens those packs, so later challenge levels can
        // be drawn from them.
        for (int pack = 4; pack < 8; pack++)
            for (int level = 0; level < 5; level++) scene.data.scoreUpdate(pack, level);
        // The first challenge level is pack 8 level 0, whose bottom row is 55.5. Swiping column 3
        // left lines up the three 5s, which moves play to 8 1 and earns one star.
        scene.Do("tap PlayChallenge");
        Assert.Equal("8 0", scene.builder.package + " " + scene.builder.level);
        Assert.Equal("....\n....\n....\n....\n55.5\n", scene.BoardText());

        scene.Do("swipe 3 0 left");
        Assert.Equal("8 1", scene.builder.package + " " + scene.builder.level);
        Assert.True(scene.Showing("VarietyText"));
        Assert.Equal(1, scene.data.challengeStars);

        // Clearing the second level raises challengeLevel to 2. From then on the level comes from
        // the opened packs 4 to 7, levels 0 to 4, and challenge mode stays on.
        scene.Do("swipe 2 0 up");
        Assert.Equal(2, scene.data.challengeLevel);
        Assert.InRange(scene.builder.package, 4, 7);
        Assert.InRange(scene.builder.level, 0, 4);
        Assert.True(scene.builder.isChallengeMode);
    }

    [Fact]
    public void TheSecondStarShowsItsVarietyText()
    {
        Scene scene = Play.Fresh();
        // With two stars already saved, starting a challenge shows the second-star text and hides
        // the first.
        scene.data.challengeStars = 2;
        scene.Do("tap PlayChallenge");
        Assert.True(scene.Showing("SecondChallengeText"));
        Assert.False(scene.Showing("FirstChallengeText"));
    }

    [Fact]
    public void ChallengeMovesAreTheSavedHighScoreAndADeadBoardReportsIt()
    {
        Social.Reset();
        string folder = Play.NewFolder();
        // After these swipes the move label reads 3, and the same number is stored as
        // challengeHighScore, which loading the folder again reads back.
        Scene scene = Scene.Load(folder).Do("tap PlayChallenge", "swipe 3 0 left", "swipe 3 0 up", "swipe 3 1 down", "swipe 3 0 up");
        Assert.Equal("3", scene.Label("MoveLabel"));
        Assert.Equal(3, Scene.Load(folder).data.challengeHighScore);

        // Do with no commands only settles the new scene, so the home screen's high score label
        // shows the saved 3.
        scene = Scene.Load(folder).Do();
        Assert.Equal("3", scene.Label("HighScoreLabel"));

        scene.Do("tap PlayChallenge");
        // Laying 1213 and swiping leaves a dead board, which ends the game. The game-over signs
        // in, posts the saved 3 to the challenge leaderboard and disables the leaderboard and hint
        // buttons.
        scene.Lay("1213").Do("swipe 3 0 up");
        Assert.True(scene.Showing("GameOver"));
        Assert.Equal(3, Social.scores[GPGSController.leaderboard_challenge_leaderboards]);
        Assert.Contains("Social.Authenticate", Engine.reports);
        Assert.False(scene.objects["ShowLeaderBoard"].GetComponent<tk2dUIItem>().enabled);
        Assert.False(scene.objects["StartHint"].GetComponent<tk2dUIItem>().enabled);
    }

    [Fact]
    public void LeaderboardAndAchievementsSignInFirstAndLevelsOpenTheWall()
    {
        Social.Reset();
        // Two taps give exactly one sign-in followed by one achievements UI, so signing in is not
        // repeated once done.
        Scene scene = Play.Fresh().Do("tap ShowAchievement", "tap ShowAchievement");
        Assert.Equal(new[] { "Social.Authenticate", "Social.ShowAchievementsUI" }, Engine.reports.ToArray());
        Engine.reports.Clear();
        // Outside challenge mode the leaderboard button opens the AppFlood wall. Once a challenge
        // has started, the same button shows the platform leaderboard.
        scene.Do("tap ShowLeaderBoard");
        Assert.Equal(new[] { "AppFlood.ShowLeaderBoardWall" }, Engine.reports.ToArray());
        Engine.reports.Clear();
        scene.Do("tap PlayChallenge", "tap ShowLeaderBoard");
        Assert.Contains("Social.ShowLeaderboardUI", Engine.reports);
    }

    [Fact]
    public void TheSocialAndStoreButtonsReachTheirServices()
    {
        GPayUtil.paid = false;
        Common.isAdFree = false;
        // Six taps give six reports in tap order. Review also writes ifAskReview 1 to PlayerPrefs
        // and clears the in-memory flag, and the unpaid purchase leaves ads on.
        Scene scene = Play.Fresh().Do("tap Share", "tap ShareToWeixin", "tap MoreGames", "tap OpenOfferWall", "tap Review", "tap RemoveAds");
        Assert.Equal(new[] { "CustomerData.ShareToFriend", "ShareManager.ShareContent WechatTimelineConversion ScreenShot.png", "AppFlood.BuyHint",
            "AppFlood.OpenOfferWall Walls", "Application.OpenURL market://details?id=com.lanroro.blocks", "GPayUtil.Purchase remove_ads unpaid" }, Engine.reports.ToArray());
        Assert.Equal(1, PlayerPrefs.GetInt("ifAskReview"));
        Assert.False(scene.data.ifAskReview);
        Assert.False(Common.isAdFree);

        // With the channel tag wdj, the Weixin share goes through WeChatController instead of
        // ShareManager. The tag is reset before the assertion so a failure cannot leave it set.
        GameManager.ChanelTag = "wdj";
        Engine.reports.Clear();
        scene.Do("tap ShareToWeixin");
        GameManager.ChanelTag = "";
        Assert.Equal(new[] { "WeChatController.shareImage ScreenShot.png" }, Engine.reports.ToArray());
    }

    [Fact]
    public void APaidRemovalMakesTheGameAdFree()
    {
        // With the purchase marked paid, RemoveAds sets the static ad-free flag; paid is reset
        // before the assertion.
        GPayUtil.paid = true;
        Common.isAdFree = false;
        Play.Fresh().Do("tap PlayLevel 0 0", "tap RemoveAds");
        GPayUtil.paid = false;
        Assert.True(Common.isAdFree);
    }
}
