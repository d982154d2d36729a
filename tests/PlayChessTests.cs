/*
 * Plays chess against the engine or a random mover from each map's play-chess button, then checks
 * moves, special rules, endings and saved stars. Play makes a new profile, opens the map's package
 * panel and enters the Game scene. It can swap in a FEN position as the map's play-chess file,
 * then seeds Random and confirms with Ok; the seed fixes the replies that follow. The tests drag
 * or tap four-character moves, read squares through Is and lit cells through Lit, and check the
 * cleared panel and the saved result through Cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayChessTests
{
    /// <summary>
    /// The map's package panel, its play-chess button, the Game scene with its instructions, then OK.
    /// With a FEN, the map's play-chess file is replaced by that position first, as test data.
    /// </summary>
    static void Play(int numMap, int seed, string fen = null)
    {
        TestGame.NewProfile(true);
        TestGame.OpenPackage(numMap, 0);
        Levels.levels.PanelPlayChessClick();
        TestGame.Run(0.1f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("Text_PlayChess", Instructions.instructions.levelNameObject.name);
        if (fen != null)
        {
            // The FEN is cut at its first space: the board goes into position and the rest into
            // positionAfter. For "3rr1k1/8/8/8/8/8/4B3/4K3 w - - 0 1", positionAfter is "w - - 0
            // 1".
            string[] f = fen.Split(new[] { ' ' }, 2);
            Files.playChessFiles[numMap] = new TextAsset("[{\"mode\": \"PlayChess\", \"positionBefore\": \"fen\", \"position\": \""
                + f[0] + "\", \"positionAfter\": \"" + f[1] + "\", \"difficulty\": 1}]");
        }
        // Seeded after the file swap and just before Ok, so the replies repeat from run to run.
        Random.InitState(seed);
        TestGame.Ok();
    }

    static void Moves(string line)
    {
        // Moves are four characters with no dash, so "e2e4" gives e2 and e4.
        foreach (string move in line.Split(' '))
            TestGame.Drag(move.Substring(0, 2), move.Substring(2, 2));
    }

    static string Is(string square)
    {
        GameObject go = TestGame.At(square);
        // Joins color and piece with a space, as in "Black Queen", or returns null for an empty
        // square.
        return go == null ? null : go.GetComponent<Piece>().color + " " + go.GetComponent<Piece>().piece;
    }

    static string Lit()
    {
        List<string> cells = new List<string>();
        // y counts down from rank 8 and x counts from file a, so (3, 0) is d8. The names are
        // sorted and joined, giving "" when nothing is lit.
        for (int y = 0; y < 8; y++)
            for (int x = 0; x < 8; x++)
                if (Guide.IsInGuide(x, y))
                    cells.Add("" + (char)('a' + x) + (8 - y));
        return string.Join(" ", cells.OrderBy(c => c));
    }

    /// <summary>The cleared panel is open with that many stars, and the profile read back holds them.</summary>
    static void Cleared(int numMap, int stars)
    {
        Transform container = GameButtons.instance.levelCleared.transform.FindChild("Container");
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        // Counts which of Star0, Star1 and Star2 under Container are active, then checks that
        // map's stored playChess[0]. The tests below expect 3 for a win, 2 for a draw and 1 for a
        // loss.
        Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => container.FindChild("Star" + i).gameObject.activeSelf));
        Assert.Equal(stars, TestGame.Saved().GetCurrentUser().mapsSave[numMap].playChess[0]);
    }

    [Fact]
    public void AGameAgainstTheEngineIsWonAndSaved()
    {
        Play(3, 1);
        Assert.Equal("Black Queen", Is("d8"));
        // The seeded engine replies a6, Nc6 and e5 between White's four moves, and h5f7 mates.
        Moves("e2e4 d1h5 f1c4 h5f7");
        Assert.Equal("e2e4 a7a6 d1h5 b8c6 f1c4 e7e5 h5f7", string.Join(" ", PlayChess.moves));
        Assert.Equal("WhiteWon", PlayChess.state);
        Cleared(3, 3);
        // Squares still held by Black after the mate each carry a Cage(Clone) child.
        foreach (string square in new[] { "a8", "c8", "e8", "a6", "c6", "e5", "h7" })
            Assert.NotNull(TestGame.At(square).transform.FindChild("Cage(Clone)"));
    }

    [Fact]
    public void OnlyTheEnginesLegalMovesLightUp()
    {
        // The e8 rook pins the e2 bishop and the d8 rook covers the d-file. So the bishop lights
        // nothing and the king lights only f1 and f2.
        Play(1, 1, "3rr1k1/8/8/8/8/8/4B3/4K3 w - - 0 1");
        Input.mousePosition = TestGame.Cell("e2");
        TestGame.At("e2").SendMessage("OnMouseDown");
        Assert.Equal("", Lit());
        TestGame.At("e2").SendMessage("OnMouseUp");
        Input.mousePosition = TestGame.Cell("e1");
        TestGame.At("e1").SendMessage("OnMouseDown");
        Assert.Equal("f1 f2", Lit());
    }

    [Fact]
    public void BothSidesCastleAndTakeEnPassant()
    {
        Play(1, 1);
        // With seed 1 the engine answers White's short castle with a long one: king on c8, rook on
        // d8, a8 empty.
        Moves("e1g1");
        Assert.Equal(new[] { "White King", "White Rook", null }, new[] { Is("g1"), Is("f1"), Is("h1") });
        Assert.Equal(new[] { "Black King", "Black Rook", null }, new[] { Is("c8"), Is("d8"), Is("a8") });

        Play(1, 1, "8/2k5/8/3pP3/4p3/8/3P4/4K3 w - d6 0 1");
        // e5xd6 en passant removes the d5 pawn, and the engine's king then takes on d6. d2d4 lets
        // Black's e4 pawn take en passant on d3, emptying d4 and e4.
        Moves("e5d6");
        Assert.Null(Is("d5"));
        Assert.Equal("Black King", Is("d6"));
        Moves("d2d4");
        Assert.Equal(new[] { "Black Pawn", null, null }, new[] { Is("d3"), Is("d4"), Is("e4") });
    }

    [Fact]
    public void WhitePromotesThroughThePanelAndBlackByTheEngine()
    {
        Play(1, 1, "8/P6k/8/8/8/8/7p/2K5 w - - 0 1");
        Moves("a7a8");
        Assert.True(GameButtons.instance.promotionPanel.activeSelf);
        // The choice completes the move as a7a8q. The engine promotes its own pawn without a
        // panel, and both moves end in their piece letter in PlayChess.moves.
        GameButtons.instance.PromotionChoose("q");
        TestGame.Run(3);
        Assert.Equal(new[] { "White Queen", "Black Queen" }, new[] { Is("a8"), Is("h1") });
        Assert.Equal("a7a8q h2h1q", string.Join(" ", PlayChess.moves));
    }

    [Fact]
    public void ADrawAndALossAreSaved()
    {
        Play(1, 1, "7k/8/8/5Q2/8/8/8/K7 w - - 0 1");
        // Qf7 leaves the h8 king no move and no check. The stalemate is saved as 2.
        Moves("f5f7");
        Cleared(1, 2);

        Play(1, 1, "4r1k1/5ppp/8/8/8/8/P4PPP/6K1 w - - 0 1");
        // A quiet move lets Re1 mate on the back rank. The loss is saved as 1.
        Moves("a2a3");
        Assert.Equal("Black Rook", Is("e1"));
        Cleared(1, 1);
    }

    [Fact]
    public void ARandomGameEndsWhenAKingCanBeTaken()
    {
        Play(2, 8);
        // Map 2 plays against random moves with the engine off, and Tap selects e2 and then e4
        // instead of dragging.
        Assert.False(PlayChess.engineOn);
        TestGame.Tap("e2", "e4");
        Moves("d1h5 f1c4 h5f7");
        // Black's last random move ignores the mate: White could take its king, so White has won.
        Assert.Equal("e2e4 h7h6 d1h5 b8a6 f1c4 c7c6 h5f7 b7b6", string.Join(" ", PlayChess.moves));
        Assert.Equal("Black Pawn", Is("b6"));
        Cleared(2, 3);

        // White's king walks next to Black's e5 pawn: the game goes on until a random Black move takes it.
        Play(2, 180);
        Moves("e2e4 e1e2 e2d3 d3d4");
        Assert.Equal("Black Pawn", Is("e5"));
        // An empty state means no result yet, so no panel opens.
        Assert.Equal("", PlayChess.state);
        Assert.False(GameButtons.instance.levelCleared.activeSelf);
        Moves("d1f3");
        // The random e5xd4 takes White's king, which counts as a loss with 1 star.
        Assert.Equal("Black Pawn", Is("d4"));
        Cleared(2, 1);
    }
}
