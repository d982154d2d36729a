/*
 * Runs move-by-move puzzles in which the player must play the level's stored moves in order, with
 * the stored replies played automatically in between. StartMode loads the board and the first
 * expected move, which PieceMoved compares with Game.moveFrom and Game.moveTo. PieceMovedRight
 * advances Game.numMove through each player move and its reply until Game.numMoves is reached.
 * Wrong moves count as mistakes, and the mistake count sets the stars on success.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;

public class Puzzles : GameMode
{
    public Puzzles()
    {
    }

    public override void StartMode()
    {
        Game.paused = false;
        Game.piecesActive = true;
        Board.Clean();
        Game.instance.CleanFire();
        Game.numMove = 0;

        PuzzlesStars.puzzlesStars.gameObject.SetActive(true);
        PuzzlesStars.Reset();

        Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));
        Files.ReadMoveFromFile(Files.GetMove(Game.numLevel, Game.numMove), "");

        Game.numMoves = Files.GetNumMoves(Game.numLevel);
    }

    public override void Success()
    {
        if (Game.isMate)
        {
            Board.instance.ExplodeAll("Black");
        }

        Game.paused = true;
        Game.piecesActive = false;

        PieceAndMonster.instance.AnimatePiece();

        Game.numStars = CalculateStars();
        SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", Globals.timeDelayAfterPosition);
        Game.instance.UpdateAll();
    }

    public override void Lose()
    {
        GameButtons.instance.Invoke("LoseLoad", Globals.timeDelayAfterPosition);
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"), Game.numLevel.ToString("D2"));
    }

    public static int CalculateStars()
    {
        // Zero mistakes give 3 stars, one or two give 2, and three or more give 1.
        if (Game.numMistakes == 0)
            return 3;
        else if (Game.numMistakes > 0 && Game.numMistakes < 3)
            return 2;
        else
            return 1;
    }

    public override void Mistake()
    {
        GameAnalytics.NewDesignEvent("Game:" + Game.mode + ":Mistake:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
    }

    public override void PieceMoved(Piece piece, int newX, int newY)
    {
        if (piece.x == Game.moveFrom[0] && piece.y == Game.moveFrom[1] && newX == Game.moveTo[0] && newY == Game.moveTo[1])
        {
            // A promotion move is only accepted provisionally: the menu opens, and
            // FinishPieceMoved compares the chosen piece with Game.pieceToPromote.
            if (Game.isPromotion)
            {
                Game.isPromoted = true;
                PlayChess.Promotion(piece, piece.x, piece.y, newX, newY);
                Board.MoveCellObject(piece, Game.moveTo[0], Game.moveTo[1]);
            }
            else
            {
                if (!Board.CellIsFree(newX, newY))
                {
                    Board.RemoveCellObject(newX, newY);
                    ParticleManager.particleManager.CreateTakePieceParticle(newX, newY);
                }

                Board.MoveCellObject(piece, newX, newY);

                if (Guide.IsCheck())
                {
                    List<int[]> cells = Guide.GetCheck();
                    ParticleManager.particleManager.CreateChecks(cells, false);
                }

                PieceMovedRight();
            }
        }
        else
        {
            // Any other move is rejected as a mistake, and the board is left unchanged.
            Game.instance.Mistake();
        }
    }

    public override void FinishPieceMoved()
    {
        Piece movedPiece = Board.GetPiece(new Vector2(Game.moveTo[0], Game.moveTo[1]));
        if (movedPiece.piece == Game.pieceToPromote)
        {
            if (Guide.IsCheck())
            {
                List<int[]> cells = Guide.GetCheck();
                ParticleManager.particleManager.CreateChecks(cells, false);
            }

            PieceMovedRight();
        }
        else
        {
            // A wrong promotion choice is undone: the piece reverts to a pawn and returns to
            // Game.moveFrom, and the promotion particle is found by its clone name and destroyed.
            movedPiece.ChangePiece("Pawn");
            Board.MoveCellObject(movedPiece, Game.moveFrom[0], Game.moveFrom[1]);
            movedPiece.MoveToCell();

            GameObject particle = GameObject.Find("PromotionParticle(Clone)").gameObject;
            Object.Destroy(particle);

            Game.instance.Mistake();
        }
    }

    private static void PieceMovedRight()
    {
        Game.numMove++;

        // With numMoves 3, player move 0 makes numMove 1, reply 1 is played and numMove becomes 2,
        // then player move 2 makes numMove 3 and the puzzle succeeds.
        if (Game.numMove == Game.numMoves || Game.numMove == Game.numMoves + 1)
            Game.gameMode.Success();
        else
        {
            // Loads the stored reply, plays it with MoveToCellComputer, then counts it.
            Files.ReadMoveFromFile(Files.GetMove(Game.numLevel, Game.numMove), "");
            Board.boardArray[Game.moveFrom[0], Game.moveFrom[1]].GetComponent<Piece>().MoveToCellComputer(Game.moveTo[0], Game.moveTo[1]);

            Game.numMove++;

            if (Game.numMove == Game.numMoves)
            {
                Game.gameMode.Success();
            }
            else
            {
                // Loads the player's next expected move.
                Files.ReadMoveFromFile(Files.GetMove(Game.numLevel, Game.numMove), "");
            }
        }
    }
}
