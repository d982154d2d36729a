/*
 * Plays a full chess game against the AbsoluteZero engine, driven through UCI-style text commands,
 * or against random Black moves from Guide in PlayChessRandom mode. The human's moves and the
 * computer's replies are both appended as UCI strings to the static moves list. SendPosition
 * replays that list from startPosition to the engine before each query. PieceMoved handles the
 * human's captures, en passant, castling and promotion, then calls RunComputer. ComputerMoved
 * applies the reply, and the game ends once the reported state is non-empty.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

public class PlayChess : GameMode
{
    public static PlayChess playChess;

    /// <summary>
    /// Starts with "fen " so that it can follow "position " in SendPosition; StartMode replaces
    /// this default with the level's position.
    /// </summary>
    public static string startPosition = "fen 3qk3/2pppp2/8/8/8/8/PPPPPPPP/2BQKB2 w - - 0 1";
    public static List<string> moves;

    public static List<string> legalMoves;

    public static string state;
    public static string message;

    public static int difficulty = 5;

    public static Piece pieceToPromote;

    public static bool engineOn;

    public PlayChess()
    {
    }

    public override void StartMode()
    {
        GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "playChess", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"));

        Game.instance.helpButton.SetActive(false);

        Board.Clean();
        Game.instance.CleanFire();

        Files.ReadFile(Files.playChessFiles[Levels.numMap]);

        if (Files.GetMode(Game.numLevelPackage) == "PlayChessRandom")
        {
            engineOn = false;
        }
        else
        {
            engineOn = true;
        }

        startPosition = Files.GetPlayChessPosition(Game.numLevelPackage);
        difficulty = Files.GetPlayChessDifficulty(Game.numLevelPackage);
        // Splitting on spaces makes token 1 the FEN piece placement; for the default position it
        // is 3qk3/2pppp2/8/8/8/8/PPPPPPPP/2BQKB2.
        Files.ReadBoardFromFile(startPosition.Split(' ')[1]);

        moves = new List<string>();

        // Standard UCI handshake and new-game reset, sent only when an engine is used.
        if (engineOn)
        {
            AbsoluteZero.Universal.Init();
            AbsoluteZero.Universal.Run("uci");
            AbsoluteZero.Universal.Run("isready");
            AbsoluteZero.Universal.Run("ucinewgame");
        }

        Game.piecesActive = true;
        Game.paused = false;

        GetLegalMoves();
    }

    public override void PieceMoved(Piece piece, int newX, int newY)
    {
        // Recorded before MoveCellObject, using the piece's current coordinates as the source
        // square.
        moves.Add(ToUCIMove(piece.x, piece.y, newX, newY));

        if (!Board.CellIsFree(newX, newY))
        {
            Board.RemoveCellObject(newX, newY);
            ParticleManager.particleManager.CreateTakePieceParticle(newX, newY);
            PieceAndMonster.instance.AnimatePiece();
        }
        else if (EnPassant(piece, piece.x, piece.y, newX, newY))
        {
            // A pawn that moves diagonally onto an empty cell has captured en passant. The
            // captured pawn sits one row further down at newY + 1, behind the human's pawn.
            Board.RemoveCellObject(newX, newY + 1);
            ParticleManager.particleManager.CreateTakePieceParticle(newX, newY + 1);
            PieceAndMonster.instance.AnimatePiece();
        }

        Castling(piece, piece.x, piece.y, newX, newY);
        Board.MoveCellObject(piece, newX, newY);

        if (Guide.IsCheck())
        {
            List<int[]> cells = Guide.GetCheck();
            ParticleManager.particleManager.CreateChecks(cells, false);
        }

        // When Promotion opens the promotion menu, RunComputer is not called here.
        bool promoted = PlayChess.Promotion(piece, piece.x, piece.y, newX, newY);
        if (!promoted)
        {
            RunComputer();
        }
    }

    public void RunComputer()
    {
        if (engineOn)
        {
            SendPosition();
            GetGameState();

            // Asks the engine to search only while the game is still running; go depth 1 limits
            // the search to one ply.
            if (state == "")
            {
                AbsoluteZero.Universal.Run("draw");
                AbsoluteZero.Universal.Run("go depth 1");
            }
            else
            {
                EndGame();
            }
        }
        else
        {
            // Without an engine, a random Black move is taken from Guide and sent through the same
            // ComputerMoved path.
            int[] move = Guide.GetRandomMove("Black");
            ComputerMoved(ToUCIMove(move[0], move[1], move[2], move[3]));
        }
    }

    public static void ComputerMoved(string UCImove)
    {
        moves.Add(UCImove);

        ComputerMovedDelay();
    }

    public static void ComputerMovedDelay()
    {
        // The move is read back from the end of moves, where ComputerMoved has just appended it.
        string move = moves[moves.Count - 1];
        int[] posMove = FromUCIMove(move);
        Piece piece = Board.boardArray[posMove[0], posMove[1]].GetComponent<Piece>();

        // Checked before the piece moves, because EnPassant needs the target cell to still be
        // empty. The captured pawn lies at posMove[3] - 1, the row behind a Black pawn.
        if (EnPassant(piece, piece.x, piece.y, posMove[2], posMove[3]))
        {
            Board.RemoveCellObject(posMove[2], posMove[3] - 1);
            ParticleManager.particleManager.CreateTakePieceParticle(posMove[2], posMove[3] - 1);
            PieceAndMonster.instance.AnimateMonster();
        }

        Castling(piece, piece.x, piece.y, posMove[2], posMove[3]);

        piece.MoveToCellComputer(posMove[2], posMove[3]);
        ComputerPromotion(piece, move);

        // After the reply, state decides between fetching new legal moves for the human and ending
        // the game.
        SendPosition();
        GetGameState();
        if (state == "")
        {
            GetLegalMoves();
        }
        else
        {
            PlayChess.playChess.EndGame();
        }
    }

    private static void Castling(Piece piece, int x, int y, int newX, int newY)
    {
        // Matches only the four king moves from column 4 that go two cells sideways on row 7 or
        // row 0, and moves the matching corner rook beside the king. For example, White kingside
        // (4,7)->(6,7) is e1g1, and the rook goes from (7,7) to (5,7).
        if (piece.piece == "King")
        {
            //White kingside
            if (x == 4 && y == 7 && newX == 6 && newY == 7)
            {
                Board.boardArray[7, 7].GetComponent<Piece>().MoveToCellComputer(5, 7);
                ParticleManager.particleManager.CreateCastlingParticle(x, y, newX, newY);
            }
            //White queenside
            if (x == 4 && y == 7 && newX == 2 && newY == 7)
            {
                Board.boardArray[0, 7].GetComponent<Piece>().MoveToCellComputer(3, 7);
                ParticleManager.particleManager.CreateCastlingParticle(x, y, newX, newY);
            }
            //Black kingside
            if (x == 4 && y == 0 && newX == 6 && newY == 0)
            {
                Board.boardArray[7, 0].GetComponent<Piece>().MoveToCellComputer(5, 0);
                ParticleManager.particleManager.CreateCastlingParticle(x, y, newX, newY);
            }
            //Black queenside
            if (x == 4 && y == 0 && newX == 2 && newY == 0)
            {
                Board.boardArray[0, 0].GetComponent<Piece>().MoveToCellComputer(3, 0);
                ParticleManager.particleManager.CreateCastlingParticle(x, y, newX, newY);
            }
        }
    }

    private static bool EnPassant(Piece piece, int x, int y, int newX, int newY)
    {
        // Any diagonal pawn step onto an empty cell is treated as en passant, so callers must
        // check this before the pawn moves.
        if (piece.piece == "Pawn" && Mathf.Abs(newX - x) == 1 && Board.CellIsFree(newX, newY))
        {
            return true;
        }
        return false;
    }

    public static bool Promotion(Piece piece, int x, int y, int newX, int newY)
    {
        // Only pawns reaching row 0 (rank 8 in ToUCIMove terms) promote here. It stores the pawn
        // in pieceToPromote, opens the promotion menu and returns true so that callers hold back
        // their next step.
        if (piece.piece == "Pawn" && newY == 0)
        {
            pieceToPromote = piece;
            GameButtons.instance.PromotionLoad();
            return true;
        }

        return false;
    }

    public static void ComputerPromotion(Piece piece, string UCImove)
    {
        if (UCImove.Length > 4)
        {
            PromotePiece(piece, UCImove[4]);
        }
    }

    public static void PromotePiece(Piece piece, char p)
    {
        ParticleManager.particleManager.CreatePromotionParticle(piece.x, piece.y);
        // The letters follow UCI promotion suffixes; any other character leaves the piece
        // unchanged, although the particle is still shown.
        switch (p)
        {
            case 'n':
                piece.ChangePiece("Knight");
                break;
            case 'b':
                piece.ChangePiece("Bishop");
                break;
            case 'r':
                piece.ChangePiece("Rook");
                break;
            case 'q':
                piece.ChangePiece("Queen");
                break;
        }
    }

    public static void PromotePiece(Piece piece, string p)
    {
        ParticleManager.particleManager.CreatePromotionParticle(piece.x, piece.y);
        piece.ChangePiece(p);
    }

    public static void GetLegalMoves()
    {
        if (engineOn)
        {
            SendPosition();
            AbsoluteZero.Universal.Run("legalmoves");
        }
    }

    public static void GotLegalMoves(List<string> moves)
    {
        legalMoves = moves;
    }

    internal static void CreateGuide(int x, int y, string piece, string color)
    {
        if (engineOn)
        {
            foreach (string UCIMove in legalMoves)
            {
                int[] move = FromUCIMove(UCIMove);
                // Keeps only the moves whose source square matches the selected cell, and marks
                // each of their destinations.
                if (move[0] == x && move[1] == y)
                {
                    Guide.AddCell(move[2], move[3]);
                }
            }
        }
        else
        {
            Guide.CreateGuide(x, y, piece, color);
        }
    }

    public static void GetGameState()
    {
        AbsoluteZero.Universal.Run("gamestate");
    }

    internal static void GotGameState(string _state, string _message)
    {
        state = _state;
        message = _message;
    }

    private void EndGame()
    {
        switch (state)
        {
            case "WhiteWon":
                Success();
                break;
            case "Draw":
                Draw();
                break;
            case "BlackWon":
                Lose();
                break;
        }
    }

    public override void Success()
    {
        Board.instance.ExplodeAll("Black");
        Sounds.instance.Play(Sounds.instance.winSound);

        // A win gives 3 stars, a draw 2 and a loss 1, and every finished game is recorded through
        // CompletedPlayChess.
        Game.numStars = 3;
        SaveLoad.savedUser.CompletedPlayChess(Levels.numMap, Game.numLevelPackage, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", 2f);
        Game.instance.UpdateAll();
    }

    internal static void Draw()
    {
        Game.numStars = 2;
        SaveLoad.savedUser.CompletedPlayChess(Levels.numMap, Game.numLevelPackage, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", 2f);
    }

    public override void Lose()
    {
        Game.numStars = 1;
        Board.instance.ExplodeAll("White");
        SaveLoad.savedUser.CompletedPlayChess(Levels.numMap, Game.numLevelPackage, Game.numStars);
        GameButtons.instance.Invoke("CompleteLoad", 2f);
    }

    public static int CalculateStars()
    {
        float percent = 1;

        if (percent > 0.7f)
            return 2;
        else if (percent > 0.3f)
            return 1;
        else
            return 0;
    }

    public static void SendPosition()
    {
        string Position = "position " + PlayChess.startPosition;
        if (moves.Count > 0)
            Position += " moves " + string.Join(" ", moves.ToArray());
        // For example, after e2e4 and e7e5 this sends "position fen <FEN> moves e2e4 e7e5".
        AbsoluteZero.Universal.Run(Position);
    }

    public static string ToUCIMove(int x, int y, int newX, int newY)
    {
        // 97 is 'a', so x maps to the file letter and 8 - y to the rank: (4,6,4,4) gives e2e4.
        return (char)(97 + x) + (8 - y).ToString() + (char)(97 + newX) + (8 - newY).ToString();
    }

    private static int[] FromUCIMove(string UCImove)
    {
        // Inverse of ToUCIMove on the first four characters only: a promotion suffix is ignored,
        // and ranks must be single digits.
        return new int[] { UCImove[0] - 97, 8 - int.Parse(UCImove[1].ToString()), UCImove[2] - 97, 8 - int.Parse(UCImove[3].ToString()) };
    }
}
