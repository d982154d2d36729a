// Stand-in for the AbsoluteZero chess engine, written from its callers (src/PlayChess.cs):
// the UCI-like command dispatcher and a small material-only alpha-beta search.
using System;
using System.Collections.Generic;

namespace AbsoluteZero
{
  public static class Universal
  {
    const int Infinity = 1000000;
    const int Mate = 100000;

    // Piece values by piece type / 2: empty, pawn, knight, bishop, rook, queen, king.
    static readonly int[] Values = { 0, 1, 3, 3, 5, 9, 0 };

    static Position position;

    /// <summary>The position worked on; the standard start position until one is given.</summary>
    static Position Current
    {
      get
      {
        if (position == null)
          position = new Position(Position.StartFen);
        return position;
      }
    }

    public static void Init()
    {
      position = new Position(Position.StartFen);
    }

    /// <summary>Runs one command: uci, isready, ucinewgame, position, legalmoves, gamestate, draw, go.</summary>
    public static void Run(string command)
    {
      string[] words = (command ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 0)
        return;

      switch (words[0])
      {
        case "uci":
          UnityEngine.Debug.Log("id name AbsoluteZero");
          UnityEngine.Debug.Log("uciok");
          break;
        case "isready":
          UnityEngine.Debug.Log("readyok");
          break;
        case "ucinewgame":
          position = new Position(Position.StartFen);
          break;
        case "position":
          SetPosition(words);
          break;
        case "legalmoves":
          List<string> moves = new List<string>();
          foreach (Move move in Current.LegalMoves())
            moves.Add(move.ToString());
          global::PlayChess.GotLegalMoves(moves);
          break;
        case "gamestate":
          string state, message;
          GameState(Current, out state, out message);
          global::PlayChess.GotGameState(state, message);
          break;
        case "draw":
          UnityEngine.Debug.Log(Current.ToString());
          break;
        case "go":
          Go(words);
          break;
        default:
          UnityEngine.Debug.Log("Unknown command: " + command);
          break;
      }
    }

    /// <summary>position startpos | fen &lt;fields&gt; [moves &lt;uci&gt; ...]</summary>
    static void SetPosition(string[] words)
    {
      int movesAt = Array.IndexOf(words, "moves");
      if (movesAt < 0)
        movesAt = words.Length;
      try
      {
        Position next;
        if (words.Length > 1 && words[1] == "startpos")
          next = new Position(Position.StartFen);
        else if (words.Length > 2 && words[1] == "fen")
          next = new Position(string.Join(" ", words, 2, movesAt - 2));
        else
          throw new ArgumentException("expected startpos or fen");

        // Every move is played as given: the game has already played it on its board by its own rules.
        position = next;
        for (int i = movesAt + 1; i < words.Length; i++)
          next.Make(next.ParseMove(words[i]));
      }
      catch (ArgumentException e)
      {
        UnityEngine.Debug.Log("Position (" + e.Message + "): " + string.Join(" ", words));
      }
    }

    static void GameState(Position p, out string state, out string message)
    {
      string side = p.SideToMove == Piece.White ? "White" : "Black";
      string other = p.SideToMove == Piece.White ? "Black" : "White";
      int otherKing = p.KingSquare(p.SideToMove ^ 1);
      if (p.KingSquare(p.SideToMove) < 0)
      {
        state = other + "Won";
        message = side + " has lost its king: " + other + " wins";
      }
      else if (otherKing < 0 || p.IsAttacked(otherKing, p.SideToMove))
      {
        state = side + "Won";
        message = other + "'s king can be taken: " + side + " wins";
      }
      else if (!p.HasLegalMove())
      {
        if (p.InCheck())
        {
          state = other + "Won";
          message = "Checkmate: " + other + " wins";
        }
        else
        {
          state = "Draw";
          message = "Stalemate: " + side + " cannot move";
        }
      }
      else if (p.OnlyKings())
      {
        state = "Draw";
        message = "Draw: only the two kings are left";
      }
      else
      {
        state = "";
        message = p.InCheck() ? side + " is in check" : side + " to move";
      }
    }

    /// <summary>go [depth N]: searches, then hands the best move to PlayChess.</summary>
    static void Go(string[] words)
    {
      int depth = 1;
      int depthAt = Array.IndexOf(words, "depth");
      if (depthAt >= 0 && depthAt + 1 < words.Length)
        int.TryParse(words[depthAt + 1], out depth);

      string best = BestMove(Current, Math.Max(1, depth));
      if (best == null)
      {
        UnityEngine.Debug.Log("bestmove (none)");
        return;
      }
      UnityEngine.Debug.Log("bestmove " + best);
      // Last: PlayChess.ComputerMoved sends new commands to this engine before it returns.
      global::PlayChess.ComputerMoved(best);
    }

    /// <summary>
    /// The move of the side to move with the best score after `depth` plies, in UCI notation
    /// (null if there is none). Equally good moves are picked from at random.
    /// </summary>
    static string BestMove(Position p, int depth)
    {
      List<Move> best = new List<Move>();
      int bestScore = -Infinity;
      foreach (Move move in p.LegalMoves())
      {
        Position next = p.Clone();
        next.Make(move);
        // Window (bestScore - 1, Infinity): moves as good as the best so far get exact scores.
        int score = -Search(next, depth - 1, 1, -Infinity, -(bestScore - 1));
        if (score > bestScore)
        {
          bestScore = score;
          best.Clear();
        }
        if (score == bestScore)
          best.Add(move);
      }
      if (best.Count == 0)
        return null;
      int pick = best.Count > 1 ? UnityEngine.Random.Range(0, best.Count) : 0;
      return best[pick].ToString();
    }

    /// <summary>
    /// Negamax with alpha-beta: the score for the side to move. Being mated scores -(Mate - ply),
    /// so a sooner mate is better for the winner; a stalemate scores 0.
    /// </summary>
    static int Search(Position p, int depth, int ply, int alpha, int beta)
    {
      if (depth == 0)
        return p.HasLegalMove() ? Evaluate(p) : Terminal(p, ply);

      List<Move> moves = p.LegalMoves();
      if (moves.Count == 0)
        return Terminal(p, ply);

      foreach (Move move in moves)
      {
        Position next = p.Clone();
        next.Make(move);
        int score = -Search(next, depth - 1, ply + 1, -beta, -alpha);
        if (score >= beta)
          return score;
        if (score > alpha)
          alpha = score;
      }
      return alpha;
    }

    /// <summary>The score of a position without legal moves: mated or stalemated.</summary>
    static int Terminal(Position p, int ply)
    {
      return p.InCheck() ? -(Mate - ply) : 0;
    }

    /// <summary>Material of the side to move minus the opponent's.</summary>
    static int Evaluate(Position p)
    {
      int score = 0;
      foreach (int piece in p.Square)
      {
        if (piece == Piece.Empty)
          continue;
        int value = Values[(piece & Piece.Type) / 2];
        score += (piece & Piece.Colour) == p.SideToMove ? value : -value;
      }
      return score;
    }
  }
}
