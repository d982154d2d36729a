/*
 * Runs the maze level mode, in which the player's piece wins by moving onto any occupied cell.
 * StartMode loads the board, resets the stars to zero and sets either a move limit or a time
 * limit. PieceMoved removes whatever occupies the destination and calls Success before the piece
 * moves in.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class Maze : GameMode
{
    public static string limit;
    public static int timeLimit;
    public static int movesLimit;

    public Maze()
    {
    }

    public override void StartMode()
    {
        Board.Clean();
        Game.instance.CleanFire();

        // Zero stars marks the level as not yet won; Lose reads this to ignore a loss that arrives
        // after Success has set three stars.
        Game.numStars = 0;
        Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));

        float timeLimit = Files.GetTime(Game.numLevel);
        int movesLimit = Files.GetLimitNumMoves(Game.numLevel);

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
    }

    public override void Success()
    {

        Game.paused = true;
        Game.piecesActive = false;

        PieceAndMonster.instance.AnimatePiece();

        Sounds.instance.Play(Sounds.instance.winSound);

        Game.numStars = 3;
        SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", 0.5f);
        Game.instance.UpdateAll();
    }

    public override void Lose()
    {
        if (Game.numStars != 3)
        {
            Game.numStars = 0;
            GameButtons.instance.Invoke("LoseLoad", 0.5f);
            GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"), Game.numLevel.ToString("D2"));
        }
    }

    public override void PieceMoved(Piece piece, int newX, int newY)
    {
        // Any object on the destination counts as the goal, and it is removed before the piece
        // moves in.
        if (!Board.CellIsFree(newX, newY))
        {
            Board.RemoveCellObject(newX, newY);
            Success();
        }

        // The piece still moves and a move is still counted after Success, because there is no
        // early return.
        Board.MoveCellObject(piece, newX, newY);

        if (limit == "Moves")
        {
            CountDownMoves.countDown.Moved();
        }
    }
}
