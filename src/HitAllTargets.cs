/*
 * Runs the level mode where the player scores by giving check to targets on the board. StartMode
 * loads the level and sets either a move limit or a time limit, plus a slider scaled to the target
 * count. After each move, FinishPieceMoved adds the cells reported by Guide.GetCheck and calls
 * Success once the count equals the total. Counters are static, and StartMode resets them.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HitAllTargets : GameMode
{
    public static int numTargets, numTargetsHit;

    public static string limit;
    public static int timeLimit;
    public static int movesLimit;

    public HitAllTargets()
    {
    }

    public override void StartMode()
    {
        Board.Clean();
        Game.instance.CleanFire();
        Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));

        numTargetsHit = 0;
        numTargets = Board.GetNumTargets();

        float timeLimit = Files.GetTime(Game.numLevel);
        int movesLimit = Files.GetLimitNumMoves(Game.numLevel);

        // Zero time selects the move-limited variant, which starts unpaused; otherwise play waits
        // for the GetReady countdown.
        if (timeLimit == 0)
        {
            limit = "Moves";

            CountDownMoves.countDown.gameObject.SetActive(true);
            CountDownMoves.Reset(movesLimit);

            Game.paused = false;
            Game.piecesActive = true;
        }
        else
        {
            limit = "Time";

            CountDownTime.countDown.gameObject.SetActive(true);
            CountDownTime.Reset(timeLimit);

            Game.paused = true;

            GetReady.GetReadyStart();
        }

        PointsSlider.slider.gameObject.SetActive(true);
        PointsSlider.slider.Reset(0, numTargets, 1.5f);
    }

    public override void Success()
    {
        Game.paused = true;
        Game.piecesActive = false;

        PieceAndMonster.instance.AnimatePiece();

        Sounds.instance.Play(Sounds.instance.winSound);

        Game.numStars = 3;
        SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", 2);
        Game.instance.UpdateAll();
    }

    public override void Lose()
    {
        // Pieces are frozen before scoring, and any nonzero star count still records the level as
        // completed.
        Game.piecesActive = false;
        Game.paused = true;

        Game.numStars = CalculateStars();
        if (Game.numStars > 0)
        {
            SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
            GameButtons.instance.Invoke("CompleteLoad", 2);
        }
        else
        {
            GameButtons.instance.Invoke("LoseLoad", 2);
            GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"), Game.numLevel.ToString("D2"));
        }

    }

    public static int CalculateStars()
    {
        // Multiplying by 1f forces float division: 5 of 8 targets gives 0.625.
        float percent = 1f * numTargetsHit / numTargets;
        return Globals.CalculateStars(percent);
    }

    public override void PieceMoved(Piece piece, int newX, int newY)
    {
        Board.MoveCellObject(piece, newX, newY);

        // A pending promotion skips FinishPieceMoved here.
        bool promoted = PlayChess.Promotion(piece, piece.x, piece.y, newX, newY);
        if (!promoted)
        {
            FinishPieceMoved();
        }
    }

    public override void FinishPieceMoved()
    {
        if (Guide.IsCheck())
        {
            List<int[]> cells = Guide.GetCheck();
            ParticleManager.particleManager.CreateChecks(cells, true);
            // Elements 2 and 3 of each entry are folded into one key, so 2 and 5 give 21.
            // Duplicate cells within a single report are therefore counted only once.
            numTargetsHit += cells.Select(cell => cell[2] * 8 + cell[3]).Distinct().Count();
            PointsSlider.slider.UpdateSlider(numTargetsHit);
        }
        // There is no return after Success, so a winning move in the move-limited variant is also
        // counted down.
        if (numTargets == numTargetsHit)
        {
            Success();
        }

        if (limit == "Moves")
        {
            CountDownMoves.countDown.Moved();
        }
    }
}
