/*
 * Drives the mini-game modes of map 0 end to end through static game state: time trials, EatAll,
 * HitAllTargets, CollectPoints and Maze levels. Each test starts with TestGame.NewProfile, opens a
 * package or level, confirms the instructions with TestGame.Ok and then plays with Play, which
 * drags pieces and lets the game run. Random.InitState is seeded right before the moves whose
 * outcome depends on it, so monster actions and the order of time-trial problems repeat. Results
 * are checked on the static panels and sliders and on the profile read back through Map1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests
{
    // The player's moves of each puzzle of Map1/Package1, from the level data (the reply comes between).
    static readonly string[] solutions = { "d1-d8", "e4-d5", "b7-b8", "b2-b8", "e4-a8", "g5-f7", "d5-c7", "h6-g7", "e4-f6", "h5-h7", "b7-h7", "c7-c8", "e2-e8 e1-e8" };

    /// <summary>
    /// Each space-separated move such as "e2-e8" is cut by position: characters 0–1 are the from
    /// square and 3–4 the to square, so the dash is never read. Every move gets the same seconds.
    /// </summary>
    static void Play(string moves, float seconds = 1.5f)
    {
        foreach (string move in moves.Split(' '))
            TestGame.Drag(move.Substring(0, 2), move.Substring(3, 2), seconds);
    }

    static string Text(GameObject o) { return o.GetComponent<Text>().text; }

    /// <summary>
    /// Reads mapsSave[0] from the users returned by TestGame.Saved, so assertions check the stored
    /// result.
    /// </summary>
    static MapSave Map1() { return TestGame.Saved().GetCurrentUser().mapsSave[0]; }

    /// <summary>The time trial of package 1 opened from the map; the countdown runs and the first problem is on the board.</summary>
    static void StartTimeTrial()
    {
        TestGame.NewProfile();
        TestGame.OpenPackage(0, 0);
        Levels.levels.PanelTimeTrialClick();
        TestGame.Run(0.1f);
        Assert.True(Instructions.instructions.gameObject.activeSelf);
        Random.InitState(1); // ten problems without a promotion
        TestGame.Ok();
        // Four seconds cover the countdown, which
        // TheTimeLimitStartsAfterTheCountdownAndEndsTheLevel shows as four one-second steps before
        // the pieces become active.
        TestGame.Run(4);
        Assert.True(Game.piecesActive);
    }

    [Fact]
    public void ATimeTrialOfTenSolvedPuzzlesIsExcellentAndSaved()
    {
        StartTimeTrial();
        for (int i = 0; i < 10; i++)
        {
            // Before the i-th solve exactly i stars are shown, so each solved problem adds one.
            // The solution is looked up by Game.numLevel, the problem the trial has put on the
            // board.
            Assert.Equal(i, TimeTrialStars.numStars);
            Play(solutions[Game.numLevel]);
        }
        TestGame.Run(2);
        Assert.True(GameButtons.instance.timeTrialFinished.activeSelf);
        Assert.Equal("Excellent!", Text(GameButtons.instance.timeTrialFinishedText));
        // Ten solved problems store 10 in timeTrial[0], the entry for package 0.
        Assert.Equal(10, Map1().timeTrial[0]);
    }

    [Fact]
    public void ATimeTrialEndedByTheClockOrTheFifthMistakeSavesTheStarsSoFar()
    {
        StartTimeTrial();
        Play(solutions[Game.numLevel]);
        Play(solutions[Game.numLevel]);
        // After two solves, 60 s with no move lets the clock end the trial, and the two stars
        // earned are kept.
        TestGame.Run(60);
        Assert.True(GameButtons.instance.timeTrialFinished.activeSelf);
        Assert.Equal("Try Again", Text(GameButtons.instance.timeTrialFinishedText));
        Assert.Equal(2, Map1().timeTrial[0]);

        // StartTimeTrial makes a new profile, so the 1 expected below is this trial's own result
        // and is not set against the 2 above.
        StartTimeTrial();
        Play(solutions[Game.numLevel]);
        // The second problem is on the board. a2-a3 is not its solution, and the fifth such move
        // makes Game.numMistakes 5 and ends the trial with the one star already earned.
        Assert.Equal(1, Game.numLevel);
        for (int i = 0; i < 5; i++)
            Play("a2-a3");
        Assert.Equal(5, Game.numMistakes);
        TestGame.Run(2);
        Assert.True(GameButtons.instance.timeTrialFinished.activeSelf);
        Assert.Equal("Try Again", Text(GameButtons.instance.timeTrialFinishedText));
        Assert.Equal(1, Map1().timeTrial[0]);
    }

    static Monster MonsterAt(string square)
    {
        GameObject cell = TestGame.At(square);
        // Returns null when TestGame.At finds nothing on the square, so a test can assert that a
        // square is empty.
        return cell == null ? null : cell.GetComponent<Monster>();
    }

    static float Slider() { return PointsSlider.slider.sliderObject.GetComponent<Slider>().value; }

    [Fact]
    public void AllTheMonstersCapturedGiveThreeStarsAndAReplayStartsFromZero()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 0);
        Assert.Equal("EatAll", Game.mode);
        TestGame.Ok();
        Random.InitState(0); // the monsters stay where they are
        // Five captures, on a6, e6, e2, h2 and h8, bring the points slider to 5 and clear the
        // level.
        Play("a1-a6 a6-e6 e6-e2 e2-h2 h2-h8");
        Assert.Equal(5, Slider());
        TestGame.Run(2);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(3, Map1().stars[1][0]);

        // A replay must reset the count. With seed 22, the non-capturing a1-a2 lets the Copy
        // monster add one, which raises the maximum to 6 while the value stays at 0.
        GameButtons.instance.CompleteReplayButton();
        TestGame.Run(1);
        Random.InitState(22); // the Copy monster makes a copy
        Play("a1-a2");
        Assert.Equal(6, PointsSlider.slider.maxValue);
        Assert.Equal(0, Slider());
    }

    [Fact]
    public void AWinOnTheLastMoveGoesOnToTheNextLevelOnce()
    {
        // With autoOn, a cleared level goes on to the next one without waiting on the cleared
        // panel.
        TestGame.NewProfile().autoOn = true;
        TestGame.OpenLevel(0, 1, 0);
        TestGame.Ok();
        Random.InitState(0);
        // The steps h2-h3, h3-h4 and h4-h5 spend moves so that the last monster falls on the
        // eighth move, with 3 s to settle. numLevel 1 and the HitAllTargets instructions show the
        // game moved on exactly one level.
        Play("a1-a6 a6-e6 e6-e2 e2-h2 h2-h3 h3-h4 h4-h5 h5-h8", 3);
        Assert.Equal(1, Game.numLevel);
        Assert.Equal("HitAllTargets", Instructions.mode);
        Assert.Equal(3, Map1().stars[1][0]);
    }

    [Fact]
    public void MoveAndCopyMonstersActAfterAMoveThatCapturedNothing()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 0);
        TestGame.Ok();
        Random.InitState(22);
        Play("a1-a2");
        // After a move that captured nothing, seed 22 makes the Move monster leave e6 for d5, with
        // its transform on d5's cell. The Copy monster on e2 adds one on d1, so six monsters count
        // and the slider's maximum follows.
        Assert.Null(MonsterAt("e6"));
        Assert.Equal(MonsterType.Move, MonsterAt("d5").monster);
        Assert.Equal(TestGame.Cell("d5"), MonsterAt("d5").transform.position);
        Assert.Equal(MonsterType.Copy, MonsterAt("e2").monster);
        Assert.Equal(MonsterType.Copy, MonsterAt("d1").monster);
        Assert.Equal(6, EatAll.numMonsters);
        Assert.Equal(6, PointsSlider.slider.maxValue);
    }

    [Fact]
    public void AtTheMoveLimitTheStarsGoByTheShareCaptured()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 0);
        TestGame.Ok();
        Random.InitState(0);
        // These seven moves capture four monsters, one is left, and the level is still open.
        Play("a1-a6 a6-e6 e6-e2 e2-h2 h2-h3 h3-h4 h4-h5");
        Assert.False(GameButtons.instance.levelCleared.activeSelf);
        // The eighth move captures nothing but reaches the move limit. With four of five captured,
        // the level ends with 2 stars rather than 3.
        Play("h5-h6", 3);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(2, Map1().stars[1][0]);
    }

    [Fact]
    public void EveryTargetHitGivesThreeStars()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 1);
        Assert.Equal("HitAllTargets", Game.mode);
        TestGame.Ok();
        TestGame.Run(4);
        Play("b1-c3");
        Assert.Equal(2, HitAllTargets.numTargetsHit); // e4 is hit by the knight and the rook: one target
        // d5 and f4 add three more targets for five in all, and none remain on the board.
        Play("c3-d5 d5-f4");
        Assert.Equal(5, HitAllTargets.numTargetsHit);
        Assert.Equal(0, Board.GetNumTargets());
        TestGame.Run(2);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(3, Map1().stars[1][1]);
    }

    [Fact]
    public void TheTimeLimitStartsAfterTheCountdownAndEndsTheLevel()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 1);
        TestGame.Ok();
        string counted = "";
        // Each second the countdown text is read while the pieces stay inactive and the 30-second
        // timer has not started to fall.
        for (int i = 0; i < 4; i++)
        {
            counted += Text(GetReady.instance.countdown) + " ";
            Assert.False(Game.piecesActive);
            Assert.Equal(30, CountDownTime.timer);
            TestGame.Run(1);
        }
        Assert.Equal("3 2 1 MOVE! ", counted);
        Assert.False(GetReady.instance.countdownHolder.activeSelf);
        Play("b1-c3");
        // After one move that hits two targets, 33 s pass the 30 s limit. The level ends on the
        // cleared panel with 1 star.
        TestGame.Run(33);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(1, Map1().stars[1][1]);
    }

    [Fact]
    public void PointsCollectedToTheGoalGiveThreeStarsAndAReplayStartsFromZero()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 2);
        Assert.Equal("CollectPoints", Game.mode);
        TestGame.Ok();
        // Five moves collect 21 points. c8-c1 then reaches the goal and clears the level with 3
        // stars.
        Play("a1-a3 a3-f3 f3-f7 f7-c7 c7-c8");
        Assert.Equal(21, CollectPoints.numPointsCollected);
        Play("c8-c1", 3);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(3, Map1().stars[1][2]);

        // After a replay the slider and the count restart, so a1-a3 again yields 1 point rather
        // than 22.
        GameButtons.instance.CompleteReplayButton();
        TestGame.Run(1);
        Assert.Equal(0, Slider());
        Play("a1-a3");
        Assert.Equal(1, CollectPoints.numPointsCollected);
    }

    [Fact]
    public void TheRookReachesTheCupThroughTheMaze()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 3);
        Assert.Equal("Maze", Game.mode);
        TestGame.Ok();
        // The rook's path around the maze ends on h8, where the level is cleared with 3 stars.
        Play("a1-c1 c1-c5 c5-g5 g5-g8 g8-h8");
        TestGame.Run(1);
        Assert.True(GameButtons.instance.levelCleared.activeSelf);
        Assert.Equal(3, Map1().stars[1][3]);
    }

    [Fact]
    public void HolesBlockTheMazeAndTheMoveLimitFailsIt()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 1, 3);
        TestGame.Ok();
        // Pressing a1 lights the rook's guide without moving it. IsInGuide takes the file from a
        // as x and 8 minus the rank as y.
        TestGame.At("a1").SendMessage("OnMouseDown");
        Assert.True(Guide.IsInGuide(0, 4)); // a4
        Assert.False(Guide.IsInGuide(0, 3)); // a5, a hole
        Assert.False(Guide.IsInGuide(4, 7)); // e1, a hole
        TestGame.At("a1").SendMessage("OnMouseUp");
        // a1-a5 ends on a hole, off the guide, so the rook goes back to its cell and the move
        // counter stays at 7.
        Play("a1-a5");
        Assert.Equal("Rook", TestGame.At("a1").GetComponent<Piece>().piece);
        Assert.Equal(TestGame.Cell("a1"), TestGame.At("a1").transform.position);
        Assert.Equal(7, CountDownMoves.numMoves);

        // Seven shuttles between a1 and b1 use up all seven moves without reaching h8, so the
        // level fails with 0 stars.
        Play("a1-b1 b1-a1 a1-b1 b1-a1 a1-b1 b1-a1 a1-b1");
        TestGame.Run(1);
        Assert.True(GameButtons.instance.levelFailed.activeSelf);
        Assert.Equal(0, Map1().stars[1][3]);
    }
}
