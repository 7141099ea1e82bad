/*
 * Checks hints end to end: the solver that lists swaps, the Hint placed between the two hinted
 * cells, the ring that follows it, purchases that raise the hint count and the shop's price
 * labels. Board starts pack 0 level 0 and overwrites its cells with Lay, so a test can pose an
 * exact layout. Moves prints HintSolve's swaps as x1,y1-x2,y2 separated by spaces, or an empty
 * string when none exist. RingOnTheHint finds the targets by cell coordinates, so it also works on
 * shipped boards.
 */
using Example;
using UnityEngine;
using Xunit;

// Hints, hint purchases and the shop prices.
public class HintTests
{
    static Scene Board(params string[] rows)
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0");
        scene.Lay(rows);
        return scene;
    }

    static string Moves(Scene scene)
    {
        // For example, the board 1211 gives 0,0-1,0, because swapping the first two cells makes
        // 2111 with three 1s in a row.
        return string.Join(" ", System.Array.ConvertAll(scene.board.HintSolve(), m => m.x1 + "," + m.y1 + "-" + m.x2 + "," + m.y2));
    }

    [Fact]
    public void StartHintPutsTheReusedHintOnTheFirstSwapAndTheRingFollowsIt()
    {
        // Rows are laid top first, so the lone 1 sits at 1,3 and column 0 holds 1,1,2 from y2
        // down. Swapping the empty 0,3 with 1,3 stacks three 1s in column 0, which is the hinted
        // swap.
        Scene scene = Board(".1..", "1...", "1...", "2...").Do("disable RxBoard", "tap StartHint");
        Assert.Empty(Engine.errors);
        Hint hint = scene.builder.nowHint;
        Assert.Equal("0,3-1,3", hint.oneHint.x1 + "," + hint.oneHint.y1 + "-" + hint.oneHint.x2 + "," + hint.oneHint.y2);
        Vector3 middle = (scene.board.matrix[0][3].transform.position + scene.board.matrix[1][3].transform.position) / 2;
        Assert.Equal(middle, hint.transform.position);
        Assert.Equal(scene.boardObject.transform, hint.transform.parent);
        Engine.Run(0.5f);
        Assert.True(scene.Showing("Ring"));
        // After half a second the ring shows midway between targetTransforms 8 and 9, within 0.01.
        Assert.True(Vector3.Distance(scene.hintEffect.transform.position, (scene.text.targetTransforms[8].position + scene.text.targetTransforms[9].position) / 2) < 0.01f);

        // A second tap reuses the same Hint object instead of making a new one.
        scene.Do("tap StartHint");
        Assert.Same(hint, scene.builder.nowHint);
    }

    /// <summary>Whether the ring stands between the targets the scene lays at the two hinted cells.</summary>
    static bool RingOnTheHint(Scene scene)
    {
        // Finds each target whose local position equals a hinted cell's coordinates, so the two
        // are found for any swap without knowing their indices.
        Model.Move move = scene.builder.nowHint.oneHint;
        Transform first = System.Array.Find(scene.text.targetTransforms, t => t.localPosition == new Vector3(move.x1, move.y1, 0));
        Transform second = System.Array.Find(scene.text.targetTransforms, t => t.localPosition == new Vector3(move.x2, move.y2, 0));
        return scene.Showing("Ring") && Vector3.Distance(scene.hintEffect.transform.position, (first.position + second.position) / 2) < 0.01f;
    }

    // The ring on a shipped board's row-0 hint, with and without hints held.
    [Fact]
    public void TheRingSitsOnTheHintedCellsOfAShippedBoardWithAndWithoutHintsHeld()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0", "tap StartHint", "wait 0.5");
        Assert.True(RingOnTheHint(scene));
        // Buying hints while a hint is shown must leave the ring on the hinted cells and raise no
        // errors.
        scene.Do("tap BuyHints5", "wait 0.5");
        Assert.True(RingOnTheHint(scene));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StepHintOnANewBoardPlacesTheHintAndTheNextBoardDropsIt()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0", "tap StepHint", "wait 0.5");
        Assert.Empty(Engine.errors);
        Assert.True(RingOnTheHint(scene));

        // Clearing the level and playing the next one empties oneHint and hides the ring.
        scene.Do("swipe 3 0 left", "tap LevelClearEnd", "tap PlayNext");
        Assert.Null(scene.builder.nowHint.oneHint);
        Assert.False(scene.Showing("Ring"));
    }

    [Fact]
    public void StartHintOnADeadBoardEndsTheGame()
    {
        // 12.3 has no swap that lines up three, so the hint request ends the game.
        Scene scene = Board("12.3").Do("tap StartHint");
        Assert.True(scene.Showing("GameOver"));
    }

    [Fact]
    public void HintSolveFindsSwapsAcrossDownAndIntoEmptyCells()
    {
        // In the second board the middle 2 at 1,1 moves to 0,1, lining up three 2s in column 0. In
        // 11.1 the last 1 moves into the gap, reported as 2,0-3,0. In 1212 no swap works, so the
        // result is empty.
        Assert.Equal("0,0-1,0", Moves(Board("1211")));
        Assert.Equal("0,1-1,1", Moves(Board("2...", ".2..", "2...")));
        Assert.Equal("2,0-3,0", Moves(Board("11.1")));
        Assert.Equal("", Moves(Board("1212")));
    }

    [Fact]
    public void StepHintLaysTheEffectOverTheHintAndPlacesItAfterHalfASecond()
    {
        Scene scene = Board("11.1").Do("tap StartHint");
        // With oneHint cleared, StepHint places the effect at once but fills in the move only
        // after the half-second delay, at x1 2.
        scene.builder.nowHint.oneHint = null;
        Program.Run(scene, "tap StepHint");
        Transform hint = scene.boardObject.transform.FindChild("Hint(Clone)");
        Assert.Equal("HintEffect(Clone)", hint.GetChild(0).gameObject.name);
        Assert.Null(scene.builder.nowHint.oneHint);
        Engine.Run(0.6f);
        Assert.Equal(2, scene.builder.nowHint.oneHint.x1);
    }

    [Fact]
    public void DestroyHintPutsBothCellsBack()
    {
        Scene scene = Board("11.1").Do("tap StartHint");
        // Both hinted cells get a red tint, the glow sprite and a 30 degree tilt, all of which
        // DestroyHint must undo.
        foreach (Block cell in new[] { scene.board.matrix[2][0], scene.board.matrix[3][0] })
        {
            cell.GetComponent<tk2dSprite>().color = new Color(1, 0, 0, 1);
            cell.GetComponent<tk2dSprite>().SetSprite("glow", "block");
            cell.transform.localRotation = Quaternion.Euler(0, 0, 30);
        }
        scene.Do("tap DestroyHint");
        Block hinted = scene.board.matrix[3][0];
        // The sprite name follows the cell type: block1 for the 1 at 3,0 and block0 for the empty
        // 2,0. The sprite scale is also reset to the asserted value.
        Assert.Equal("block1", hinted.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("block0", scene.board.matrix[2][0].GetComponent<tk2dSprite>().spriteName);
        Assert.Equal(Color.white, hinted.GetComponent<tk2dSprite>().color);
        Assert.Equal(Quaternion.identity, hinted.transform.localRotation);
        Assert.Equal(new Vector3(50f / 75f, 50f / 75f, 0.001f), hinted.GetComponent<tk2dSprite>().scale);
    }

    [Fact]
    public void BuyingHintsRaisesTheCountAndSendsOneFlyingHintEach()
    {
        Scene scene = Play.Fresh().Do("tap PlayLevel 0 0");
        int before = scene.board.hintsNum;
        // Two purchases of five give ten more hints and ten HintAdd copies, one per hint. The
        // counter is scaled to 1.22 before the scene settles.
        Program.Run(scene, "tap BuyHints5");
        Program.Run(scene, "tap BuyHints5");
        Assert.Equal(before + 10, scene.board.hintsNum);
        Assert.Equal(10, System.Linq.Enumerable.Count(Engine.SceneObjects(), o => o.name == "HintAdd(Clone)"));
        Assert.Equal(new Vector3(1.22f, 1.22f, 1), scene.text.hintNum[0].transform.localScale);
        // Once settled, both labels read 10, the bought hints.
        scene.Settle();
        Assert.Equal("10", scene.Label("HintLabel1"));
        Assert.Equal("10", scene.Label("HintLabel2"));
        // Shaking counter 0 and settling leaves the first label at N/A.
        scene.text.ShakeHintNum(0);
        scene.Settle();
        Assert.Equal("N/A", scene.Label("HintLabel1"));
    }

    [Fact]
    public void TheShopFillsItsPricesWhenEnabledAndAgain()
    {
        Scene scene = Play.Fresh().Do("tap EarnHintHelp");
        Assert.True(scene.Showing("Shop"));
        // Prices carry the current culture's currency symbol, so the expected text is built the
        // same way.
        string prefix = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        Assert.Equal(prefix + "5", scene.Label("PriceLabel1"));
        // Blanking the label and toggling the shop shows the prices are written on every enable,
        // not only the first.
        scene.objects["PriceLabel1"].GetComponent<tk2dTextMesh>().text = "";
        scene.Do("disable Shop", "enable Shop");
        Assert.Equal(prefix + "5", scene.Label("PriceLabel1"));
        Assert.Equal(prefix + "300", scene.Label("PriceLabel5"));
    }
}
