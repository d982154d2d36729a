// The puzzles played from the map through the mouse, with the branches they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    static GameObject Cleared { get { return GameButtons.instance.levelCleared; } }

    static string PieceAt(string square)
    {
        GameObject go = TestGame.At(square);
        // Joins color and piece with no space, as in "WhiteRook", or returns null for an empty
        // square.
        return go == null ? null : go.GetComponent<Piece>().color + go.GetComponent<Piece>().piece;
    }

    static int StarsShown()
    {
        // Counts every active child of the cleared panel's Container.
        return Cleared.transform.FindChild("Container").Cast<Transform>().Count(star => star.gameObject.activeSelf);
    }

    static int FiresLit()
    {
        return ParticleManager.particleManager.Fires.Count(fire => fire.activeSelf);
    }

    static void Play(int package, int level)
    {
        // Opens a level of map 0 only, and Ok confirms the instructions it opens with.
        TestGame.OpenLevel(0, package, level);
        TestGame.Ok();
    }

    static void AssertMapWithPanel(int package)
    {
        // A tenth of a second lets the scene change finish before the map, its open panel and the
        // selected package are checked.
        TestGame.Run(0.1f);
        Assert.Equal("Map1", Application.loadedLevelName);
        Assert.True(Levels.levels.Panel.activeSelf);
        Assert.Equal(package, Levels.numPackage);
    }

    [Fact]
    public void APuzzleIsShownSolvedAndSaved()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 0, 0);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Instructions.instructions.gameObject.activeSelf);
        TestGame.Ok();

        Assert.Equal("WhiteRook", PieceAt("d1"));
        // Rd8 solves problem 0, and five seconds let the cleared panel appear.
        TestGame.Drag("d1", "d8", 5);

        Assert.True(Cleared.activeSelf);
        Assert.Equal(3, StarsShown());
        Assert.Equal(3, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][0]);
        // The star counter shows the new total, and the piece slider has moved off zero.
        Assert.Equal(SaveLoad.savedUser.GetNumStars().ToString(), StarsCounter.counter.text.GetComponent<Text>().text);
        Assert.True(PieceSlider.slider.sliderObject.GetComponent<Slider>().value > 0);

        GameButtons.instance.CompleteNextButton();
        TestGame.Run(1);
        Assert.False(Cleared.activeSelf);
        Assert.Equal(1, Game.numLevel);
        Assert.Equal("WhitePawn", PieceAt("e4"));
        // Tap selects e4 and then d5 instead of dragging, and solves problem 1.
        TestGame.Tap("e4", "d5", 5);
        Assert.True(Cleared.activeSelf);
        Assert.Equal(3, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][1]);

        GameButtons.instance.CompleteMenuButton();
        AssertMapWithPanel(0);
    }

    [Fact]
    public void MistakesTakeStarsAndMovesOffTheGuideAreNone()
    {
        TestGame.NewProfile();
        Play(0, 0);

        // The rook cannot reach e4, so the drop is off the guide: the rook returns and no mistake
        // is counted.
        TestGame.Drag("d1", "e4", 1);
        Assert.Equal("WhiteRook", PieceAt("d1"));
        Assert.Equal(TestGame.Cell("d1"), TestGame.At("d1").transform.position);
        Assert.Equal(0, Game.numMistakes);

        // d2 is a legal but wrong move, so the rook returns and one fire lights.
        TestGame.Drag("d1", "d2", 1);
        Assert.Equal(TestGame.Cell("d1"), TestGame.At("d1").transform.position);
        Assert.Equal(1, FiresLit());
        TestGame.Drag("d1", "d8", 5);
        Assert.Equal(2, StarsShown());
        GameButtons.instance.CompleteReplayButton();
        TestGame.Run(1);
        Assert.False(Cleared.activeSelf);
        Assert.Equal(0, FiresLit());
        Assert.Equal("WhiteRook", PieceAt("d1"));

        int[] stars = new int[3];
        // After the replay, three wrong moves bring the puzzle stars down to 2 at the first
        // mistake, keep 2 at the second and drop to 1 at the third.
        for (int mistake = 0; mistake < 3; mistake++)
        {
            TestGame.Drag("d1", "d2", 1);
            Assert.Equal(mistake + 1, FiresLit());
            stars[mistake] = PuzzlesStars.puzzlesStars.stars.Count(star => star.GetComponent<Image>().sprite == PuzzlesStars.puzzlesStars.activeStar);
        }
        Assert.Equal(new[] { 2, 2, 1 }, stars);
        TestGame.Drag("d1", "d8", 5);
        Assert.Equal(1, StarsShown());
        // The saved value stays 2 from the earlier solve although this one shows 1, so a worse
        // result does not overwrite a better one.
        Assert.Equal(2, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][0]);
    }

    [Fact]
    public void ASecondPiecePressedLightsOnlyItsOwnCells()
    {
        TestGame.NewProfile();
        Play(0, 0);
        // Presses and releases d1 and then g1, setting the mouse position to each square's cell
        // first.
        foreach (string square in new[] { "d1", "g1" })
        {
            Input.mousePosition = TestGame.Cell(square);
            TestGame.At(square).SendMessage("OnMouseDown");
            TestGame.At(square).SendMessage("OnMouseUp");
        }
        Assert.True(Guide.IsInGuide(5, 7)); // f1, the king's
        Assert.False(Guide.IsInGuide(3, 0)); // d8, the rook's
    }

    [Fact]
    public void TheFifthMistakeLosesTheLevel()
    {
        TestGame.NewProfile();
        Play(2, 0);
        // Five wrong moves fail the first level of package 2, and four fires are shown, not five.
        for (int mistake = 0; mistake < 5; mistake++)
            TestGame.Drag("a1", "a2", 1);
        Assert.Equal(4, FiresLit());
        TestGame.Run(4);
        Assert.True(GameButtons.instance.levelFailed.activeSelf);
        // The failed panel shows monstersSprites[2] for this package 2 level, and 0 is saved.
        Assert.Same(Game.instance.monstersSprites[2], GameButtons.instance.FailedMonster.GetComponent<Image>().sprite);
        Assert.Equal(0, SaveLoad.savedUser.mapsSave[0].stars[2][0]);

        GameButtons.instance.LoseReplayButton();
        TestGame.Run(1);
        Assert.False(GameButtons.instance.levelFailed.activeSelf);
        Assert.Equal(0, FiresLit());
        // After the replay the level plays again: the a1-a6 move draws Black's king reply to b7.
        TestGame.Drag("a1", "a6");
        Assert.Equal("BlackKing", PieceAt("b7"));

        GameButtons.instance.LoseMenuButton();
        AssertMapWithPanel(2);
    }

    [Fact]
    public void TheGameAnswersUntilTheLastProblemThenGoesBackToTheMap()
    {
        TestGame.NewProfile();
        Play(0, 12);
        // This is the first move of the two-move solution. Black's rook from d8 takes on e8, and
        // the cleared panel stays hidden.
        TestGame.Drag("e2", "e8");
        Assert.Equal("BlackRook", PieceAt("e8"));
        Assert.Null(TestGame.At("d8"));
        Assert.False(Cleared.activeSelf);
        TestGame.Drag("e1", "e8", 5);
        Assert.True(Cleared.activeSelf);
        Assert.Equal(3, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][12]);

        // Next on problem 12, the last one played here, goes back to the map with package 0's
        // panel.
        GameButtons.instance.CompleteNextButton();
        AssertMapWithPanel(0);
    }

    [Fact]
    public void WithAutoNextLevelTheNextProblemStartsByItself()
    {
        TestGame.NewProfile().autoOn = true;
        Play(0, 0);
        // With autoOn the cleared panel never shows, problem 1 is loaded and problem 0's 3 stars
        // are saved.
        TestGame.Drag("d1", "d8", 5);
        Assert.False(Cleared.activeSelf);
        Assert.Equal(1, Game.numLevel);
        Assert.Equal("WhitePawn", PieceAt("e4"));
        Assert.Equal(3, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][0]);
    }

    [Fact]
    public void ANextLevelOfAnotherModeShowsItsInstructions()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 0, 0);
        // Swapped after OpenLevel and before Ok. Problem 0 is a one-move mate and problem 1 a
        // Maze, so Next has to change mode.
        Files.files[0][0] = new TextAsset("[{\"mode\": \"Puzzles\", \"position\": \"6k1/5ppp/8/8/8/8/5PPP/3R2K1\", \"moves\": \"Rd8#\"},"
            + "{\"mode\": \"Maze\", \"position\": \"4h2j/2h4h/5h2/h7/3h4/6h1/1h6/R3h3\", \"time\": 0, \"numMoves\": 7}]");
        TestGame.Ok();
        TestGame.Drag("d1", "d8", 5);
        GameButtons.instance.CompleteNextButton();
        TestGame.Run(0.5f);
        Assert.True(Instructions.instructions.gameObject.activeSelf);
        Assert.Equal("Maze", Instructions.mode);
        TestGame.Ok();
        Assert.Equal("Maze", Game.mode);
        // The maze set-up has put an Item on h8.
        Assert.NotNull(TestGame.At("h8").GetComponent<Item>());
    }

    [Fact]
    public void TheInstructionsPlayTheirDemoMoveByMoveOverAndOver()
    {
        TestGame.NewProfile();
        // Without Ok the instructions stay open and their demo runs on the board. Checks at 1.5,
        // 4.5 and 7.5 s follow its moves. At 10.5 s the start is back, with the rook on a1 and
        // Black's queen on h5, and one second later the first move has been replayed.
        TestGame.OpenLevel(0, 2, 0);
        Assert.Equal("WhiteRook", PieceAt("a1"));
        TestGame.Run(1.5f);
        Assert.Equal("WhiteRook", PieceAt("a5"));
        TestGame.Run(3);
        Assert.Equal("BlackKing", PieceAt("d4"));
        TestGame.Run(3);
        Assert.Equal("WhiteRook", PieceAt("h5"));
        TestGame.Run(3);
        Assert.Equal("WhiteRook", PieceAt("a1"));
        Assert.Equal("BlackQueen", PieceAt("h5"));
        TestGame.Run(1);
        Assert.Equal("WhiteRook", PieceAt("a5"));
    }

    [Fact]
    public void APromotionOpensThePanelAndTheRightPieceGoesOn()
    {
        // Piece set 1 gives the promotion panel the sprites whose names begin with Kingdom.
        TestGame.NewProfile().pieces = 1;
        Play(0, 2);
        TestGame.Drag("b7", "b8", 1);
        GameObject panel = GameButtons.instance.promotionPanel;
        Assert.True(panel.activeSelf);
        Assert.Equal("KingdomWhiteQueen", panel.transform.FindChild("Container").FindChild("Queen").GetComponent<Image>().sprite.name);

        // A rook is the wrong choice, so the pawn goes back to b7, b8 stays empty and one mistake
        // counts.
        GameButtons.instance.PromotionChoose("r");
        TestGame.Run(1);
        Assert.False(panel.activeSelf);
        Assert.Equal("WhitePawn", PieceAt("b7"));
        Assert.Null(TestGame.At("b8"));
        Assert.Equal(1, Game.numMistakes);

        TestGame.Drag("b7", "b8", 1);
        // The queen solves the problem, and with one mistake 2 stars are saved.
        GameButtons.instance.PromotionChoose("q");
        TestGame.Run(5);
        Assert.Equal("WhiteQueen", PieceAt("b8"));
        Assert.True(Cleared.activeSelf);
        Assert.Equal(2, TestGame.Saved().GetCurrentUser().mapsSave[0].stars[0][2]);

        // Black's reply promotes as it captures: the move starts on its own pawn's square.
        TestGame.OpenLevel(0, 2, 0);
        Files.files[0][2] = new TextAsset("[{\"mode\": \"Puzzles\", \"position\": \"8/1P6/8/8/8/8/6p1/7R\", \"moves\": \"b8=Q gxh1=Q Qb2\"}]");
        TestGame.Ok();
        TestGame.Drag("b7", "b8", 1);
        GameButtons.instance.PromotionChoose("q");
        TestGame.Run(3);
        // After gxh1=Q, g2 is empty and h1 holds a Black piece.
        Assert.Null(TestGame.At("g2"));
        Assert.Equal("Black", TestGame.At("h1").GetComponent<Piece>().color);
    }

    [Fact]
    public void DuringAGamePauseHelpValuesAndChecks()
    {
        TestGame.NewProfile();
        Play(0, 8);

        // Tapping a piece through OnMouseUpAsButton shows a value effect on its cell, with a
        // texture named for the value: 1, 3, 5, 9 and 100 here.
        foreach (var value in new[] { ("a7", 1), ("c6", 3), ("a8", 5), ("f6", 9), ("g8", 100) })
        {
            TestGame.At(value.Item1).SendMessage("OnMouseUpAsButton");
            GameObject effect = GameObject.Find("ValueParticle(Clone)");
            Assert.Equal(TestGame.Cell(value.Item1), effect.transform.position);
            Assert.Equal("texture" + value.Item2, effect.transform.FindChild("Text PS").GetComponent<Renderer>().material.GetTexture("_MainTex").name);
            TestGame.Run(1.1f);
        }

        GameButtons.instance.PauseLoad();
        Assert.True(GameButtons.instance.levelPaused.activeSelf);
        // While the game is paused a drag does nothing, and the knight stays on e4.
        TestGame.Drag("e4", "f6", 1);
        Assert.Equal("WhiteKnight", PieceAt("e4"));
        GameButtons.instance.PauseContinueButton();
        TestGame.Run(0.5f);
        Assert.False(GameButtons.instance.levelPaused.activeSelf);

        TestGame.Drag("e4", "d6", 1);
        Assert.Equal(1, Game.numMistakes);
        GameButtons.instance.PauseLoad();
        // Replay from the pause menu clears the mistake made with e4-d6.
        GameButtons.instance.PauseReplayButton();
        TestGame.Run(0.5f);
        Assert.False(GameButtons.instance.levelPaused.activeSelf);
        Assert.Equal(0, Game.numMistakes);

        GameButtons.instance.HelpButton();
        TestGame.Run(0.1f);
        Assert.True(Instructions.instructions.gameObject.activeSelf);
        TestGame.Ok();

        // A quick e4-f6 leaves a check effect whose ray runs from (5, 2), which is f6, to (6, 0),
        // which is g8.
        TestGame.Drag("e4", "f6", 0.1f);
        ParticleRayCheck ray = GameObject.Find("CheckParticle(Clone)").GetComponent<ParticleRayCheck>();
        Assert.Equal(new[] { 5, 2, 6, 0 }, new[] { ray.x, ray.y, ray.newX, ray.newY });

        GameButtons.instance.PauseLoad();
        GameButtons.instance.PauseLevelsButton();
        AssertMapWithPanel(0);

        // Level 8 is opened again from the panel, and the pause menu leads to the Menu scene.
        Levels.levels.PanelLevelClick(8);
        TestGame.Run(0.1f);
        GameButtons.instance.PauseLoad();
        GameButtons.instance.PauseMenuButton();
        TestGame.Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
