// Stand-in for the AbsoluteZero chess engine, written from its callers (src/PlayChess.cs):
// the board with the piece codes of Piece.cs, FEN parsing, UCI moves, legal moves and check.
using System;
using System.Collections.Generic;
using System.Text;

namespace AbsoluteZero
{
  /// <summary>A move between two squares; Promotion is the piece type a pawn becomes (Empty if none).</summary>
  public struct Move
  {
    public int From;
    public int To;
    public int Promotion;

    public Move(int from, int to, int promotion)
    {
      From = from;
      To = to;
      Promotion = promotion;
    }

    /// <summary>The move in UCI notation, e.g. e2e4, e1g1 or e7e8q.</summary>
    public override string ToString()
    {
      string text = Position.SquareName(From) + Position.SquareName(To);
      if (Promotion != Piece.Empty)
        text += char.ToLowerInvariant(Position.PieceLetter(Promotion));
      return text;
    }
  }

  /// <summary>
  /// A chess position. Squares are numbered 0 (a8) to 63 (h1), in the order a FEN lists them:
  /// row 0 is rank 8, row 7 is rank 1, so White's pawns move towards row 0.
  /// </summary>
  public sealed class Position
  {
    public const string StartFen = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

    // Castling rights, as bits of CastleRights.
    const int WhiteKingside = 1, WhiteQueenside = 2, BlackKingside = 4, BlackQueenside = 8;

    // Piece letters, in the order of the piece types Pawn (2) .. King (12).
    const string Letters = "PNBRQK";

    static readonly int[][] KnightSteps = {
      new[] { 1, 2 }, new[] { 2, 1 }, new[] { 2, -1 }, new[] { 1, -2 },
      new[] { -1, -2 }, new[] { -2, -1 }, new[] { -2, 1 }, new[] { -1, 2 } };
    static readonly int[][] Diagonals = { new[] { 1, 1 }, new[] { 1, -1 }, new[] { -1, 1 }, new[] { -1, -1 } };
    static readonly int[][] Straights = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } };
    static readonly int[][] KingSteps = {
      new[] { 1, 1 }, new[] { 1, -1 }, new[] { -1, 1 }, new[] { -1, -1 },
      new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } };

    /// <summary>The piece on each square (colour | type), Piece.Empty if none.</summary>
    public readonly int[] Square = new int[64];
    public int SideToMove = Piece.White;
    public int CastleRights;
    public int EnPassantSquare = -1;
    public int HalfMoves;
    public int FullMoves = 1;

    Position() { }

    /// <summary>Reads a FEN: board, side to move, castling, en passant, halfmove and fullmove clocks.</summary>
    public Position(string fen)
    {
      string[] fields = (fen ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
      if (fields.Length == 0)
        throw new ArgumentException("Empty FEN");

      string[] rows = fields[0].Split('/');
      if (rows.Length != 8)
        throw new ArgumentException("FEN board needs 8 ranks: " + fields[0]);
      for (int row = 0; row < 8; row++)
      {
        int file = 0;
        foreach (char c in rows[row])
        {
          if (c >= '1' && c <= '8')
            file += c - '0';
          else if (file < 8)
            Square[row * 8 + file++] = PieceFromLetter(c);
          else
            file++;
        }
        if (file != 8)
          throw new ArgumentException("FEN rank with " + file + " squares: " + rows[row]);
      }

      SideToMove = fields.Length > 1 && fields[1] == "b" ? Piece.Black : Piece.White;
      if (fields.Length > 2)
        foreach (char c in fields[2])
          CastleRights |= c == 'K' ? WhiteKingside : c == 'Q' ? WhiteQueenside
                        : c == 'k' ? BlackKingside : c == 'q' ? BlackQueenside : 0;
      if (fields.Length > 3)
        EnPassantSquare = ParseSquare(fields[3]);
      if (fields.Length > 4)
        int.TryParse(fields[4], out HalfMoves);
      if (fields.Length > 5 && !int.TryParse(fields[5], out FullMoves))
        FullMoves = 1;
    }

    public Position Clone()
    {
      Position copy = new Position();
      Array.Copy(Square, copy.Square, 64);
      copy.SideToMove = SideToMove;
      copy.CastleRights = CastleRights;
      copy.EnPassantSquare = EnPassantSquare;
      copy.HalfMoves = HalfMoves;
      copy.FullMoves = FullMoves;
      return copy;
    }

    // ---- Squares and pieces ------------------------------------------------

    public static int File(int square) { return square % 8; }
    public static int Row(int square) { return square / 8; }

    /// <summary>The square reached by going df files right and dr rows down, or -1 if off the board.</summary>
    static int Offset(int square, int df, int dr)
    {
      int file = File(square) + df, row = Row(square) + dr;
      return file >= 0 && file < 8 && row >= 0 && row < 8 ? row * 8 + file : -1;
    }

    public static string SquareName(int square)
    {
      return "" + (char)('a' + File(square)) + (char)('8' - Row(square));
    }

    /// <summary>The square named e.g. "e3", or -1 for "-".</summary>
    public static int ParseSquare(string name)
    {
      if (name == "-")
        return -1;
      if (name.Length != 2 || name[0] < 'a' || name[0] > 'h' || name[1] < '1' || name[1] > '8')
        throw new ArgumentException("Not a square: " + name);
      return ('8' - name[1]) * 8 + (name[0] - 'a');
    }

    /// <summary>Upper-case letter of a piece type (P N B R Q K).</summary>
    public static char PieceLetter(int piece)
    {
      return Letters[(piece & Piece.Type) / 2 - 1];
    }

    static int PieceFromLetter(char c)
    {
      int index = Letters.IndexOf(char.ToUpperInvariant(c));
      if (index < 0)
        throw new ArgumentException("Not a piece letter: " + c);
      return (index + 1) * 2 | (char.IsUpper(c) ? Piece.White : Piece.Black);
    }

    static bool IsColour(int piece, int colour)
    {
      return piece != Piece.Empty && (piece & Piece.Colour) == colour;
    }

    // ---- Making moves -------------------------------------------------------

    /// <summary>Reads a UCI move (e2e4, e7e8q); it is not checked for legality.</summary>
    public Move ParseMove(string uci)
    {
      if (uci.Length < 4)
        throw new ArgumentException("Not a move: " + uci);
      int promotion = uci.Length > 4 ? PieceFromLetter(uci[4]) & Piece.Type : Piece.Empty;
      if (promotion == Piece.Pawn || promotion == Piece.King)
        throw new ArgumentException("Not a promotion piece: " + uci);
      return new Move(ParseSquare(uci.Substring(0, 2)), ParseSquare(uci.Substring(2, 2)), promotion);
    }

    /// <summary>Plays a move: castling also moves the rook, en passant removes the passed pawn.</summary>
    public void Make(Move move)
    {
      int piece = Square[move.From];
      int type = piece & Piece.Type;
      int colour = piece & Piece.Colour;
      bool capture = Square[move.To] != Piece.Empty;

      if (type == Piece.Pawn && File(move.From) != File(move.To) && !capture)
      {
        // En passant: the captured pawn stands beside the moving one.
        Square[Row(move.From) * 8 + File(move.To)] = Piece.Empty;
        capture = true;
      }
      if (type == Piece.King && Math.Abs(File(move.To) - File(move.From)) == 2)
      {
        int row = Row(move.From) * 8;
        bool kingside = File(move.To) == 6;
        Square[row + (kingside ? 5 : 3)] = Square[row + (kingside ? 7 : 0)];
        Square[row + (kingside ? 7 : 0)] = Piece.Empty;
      }

      Square[move.To] = move.Promotion != Piece.Empty ? move.Promotion | colour : piece;
      Square[move.From] = Piece.Empty;

      CastleRights &= ~(RightsLostAt(move.From) | RightsLostAt(move.To));
      EnPassantSquare = type == Piece.Pawn && Math.Abs(move.To - move.From) == 16 ? (move.From + move.To) / 2 : -1;
      HalfMoves = type == Piece.Pawn || capture ? 0 : HalfMoves + 1;
      if (colour == Piece.Black)
        FullMoves++;
      SideToMove = colour ^ 1;
    }

    /// <summary>The castling rights lost when a piece leaves or arrives at a king's or rook's home square.</summary>
    static int RightsLostAt(int square)
    {
      switch (square)
      {
        case 60: return WhiteKingside | WhiteQueenside; // e1
        case 63: return WhiteKingside;                  // h1
        case 56: return WhiteQueenside;                 // a1
        case 4:  return BlackKingside | BlackQueenside; // e8
        case 7:  return BlackKingside;                  // h8
        case 0:  return BlackQueenside;                 // a8
        default: return 0;
      }
    }

    // ---- Move generation ----------------------------------------------------

    /// <summary>All legal moves of the side to move.</summary>
    public List<Move> LegalMoves()
    {
      List<Move> legal = new List<Move>();
      foreach (Move move in PseudoLegalMoves())
        if (IsLegal(move))
          legal.Add(move);
      return legal;
    }

    /// <summary>Whether the side to move has any legal move (cheaper than counting them).</summary>
    public bool HasLegalMove()
    {
      foreach (Move move in PseudoLegalMoves())
        if (IsLegal(move))
          return true;
      return false;
    }

    /// <summary>A pseudo-legal move is legal if it does not leave the mover's own king attacked.</summary>
    bool IsLegal(Move move)
    {
      Position next = Clone();
      next.Make(move);
      int king = next.KingSquare(SideToMove);
      return king < 0 || !next.IsAttacked(king, SideToMove ^ 1);
    }

    /// <summary>Moves that follow the pieces' rules but may leave the own king in check.</summary>
    List<Move> PseudoLegalMoves()
    {
      List<Move> moves = new List<Move>();
      for (int square = 0; square < 64; square++)
      {
        int piece = Square[square];
        if (!IsColour(piece, SideToMove))
          continue;
        switch (piece & Piece.Type)
        {
          case Piece.Pawn:   AddPawnMoves(moves, square); break;
          case Piece.Knight: AddSteps(moves, square, KnightSteps); break;
          case Piece.Bishop: AddSlides(moves, square, Diagonals); break;
          case Piece.Rook:   AddSlides(moves, square, Straights); break;
          case Piece.Queen:  AddSlides(moves, square, Diagonals); AddSlides(moves, square, Straights); break;
          case Piece.King:   AddSteps(moves, square, KingSteps); AddCastling(moves, square); break;
        }
      }
      return moves;
    }

    void AddSteps(List<Move> moves, int from, int[][] steps)
    {
      foreach (int[] step in steps)
      {
        int to = Offset(from, step[0], step[1]);
        if (to >= 0 && !IsColour(Square[to], SideToMove))
          moves.Add(new Move(from, to, Piece.Empty));
      }
    }

    void AddSlides(List<Move> moves, int from, int[][] directions)
    {
      foreach (int[] direction in directions)
      {
        for (int to = Offset(from, direction[0], direction[1]); to >= 0; to = Offset(to, direction[0], direction[1]))
        {
          if (IsColour(Square[to], SideToMove))
            break;
          moves.Add(new Move(from, to, Piece.Empty));
          if (Square[to] != Piece.Empty)
            break;
        }
      }
    }

    void AddPawnMoves(List<Move> moves, int from)
    {
      int forward = SideToMove == Piece.White ? -1 : 1;
      int startRow = SideToMove == Piece.White ? 6 : 1;

      int one = Offset(from, 0, forward);
      if (one >= 0 && Square[one] == Piece.Empty)
      {
        AddPawnMove(moves, from, one);
        int two = Offset(one, 0, forward);
        if (Row(from) == startRow && Square[two] == Piece.Empty)
          AddPawnMove(moves, from, two);
      }
      foreach (int side in new[] { -1, 1 })
      {
        int to = Offset(from, side, forward);
        if (to >= 0 && (IsColour(Square[to], SideToMove ^ 1) || to == EnPassantSquare))
          AddPawnMove(moves, from, to);
      }
    }

    static void AddPawnMove(List<Move> moves, int from, int to)
    {
      if (Row(to) == 0 || Row(to) == 7)
        foreach (int type in new[] { Piece.Queen, Piece.Rook, Piece.Bishop, Piece.Knight })
          moves.Add(new Move(from, to, type));
      else
        moves.Add(new Move(from, to, Piece.Empty));
    }

    /// <summary>Castling: rights kept, rook at home, squares between empty, king not in or passing through check.</summary>
    void AddCastling(List<Move> moves, int king)
    {
      int home = SideToMove == Piece.White ? 60 : 4;
      int enemy = SideToMove ^ 1;
      int rook = Piece.Rook | SideToMove;
      if (king != home || IsAttacked(king, enemy))
        return;

      int kingside = SideToMove == Piece.White ? WhiteKingside : BlackKingside;
      if ((CastleRights & kingside) != 0 && Square[home + 3] == rook
          && Square[home + 1] == Piece.Empty && Square[home + 2] == Piece.Empty
          && !IsAttacked(home + 1, enemy))
        moves.Add(new Move(home, home + 2, Piece.Empty));

      int queenside = SideToMove == Piece.White ? WhiteQueenside : BlackQueenside;
      if ((CastleRights & queenside) != 0 && Square[home - 4] == rook
          && Square[home - 1] == Piece.Empty && Square[home - 2] == Piece.Empty && Square[home - 3] == Piece.Empty
          && !IsAttacked(home - 1, enemy))
        moves.Add(new Move(home, home - 2, Piece.Empty));
    }

    // ---- Attacks and check --------------------------------------------------

    /// <summary>Whether a piece of colour `by` attacks the square.</summary>
    public bool IsAttacked(int square, int by)
    {
      // A pawn attacking the square stands one row behind it, as seen from the pawn's side.
      int pawnRow = by == Piece.White ? 1 : -1;
      foreach (int side in new[] { -1, 1 })
        if (IsPiece(Offset(square, side, pawnRow), Piece.Pawn | by))
          return true;
      foreach (int[] step in KnightSteps)
        if (IsPiece(Offset(square, step[0], step[1]), Piece.Knight | by))
          return true;
      foreach (int[] step in KingSteps)
        if (IsPiece(Offset(square, step[0], step[1]), Piece.King | by))
          return true;
      return SlidingAttack(square, Diagonals, Piece.Bishop | by, Piece.Queen | by)
          || SlidingAttack(square, Straights, Piece.Rook | by, Piece.Queen | by);
    }

    bool IsPiece(int square, int piece)
    {
      return square >= 0 && Square[square] == piece;
    }

    bool SlidingAttack(int square, int[][] directions, int slider, int queen)
    {
      foreach (int[] direction in directions)
      {
        for (int s = Offset(square, direction[0], direction[1]); s >= 0; s = Offset(s, direction[0], direction[1]))
        {
          if (Square[s] == Piece.Empty)
            continue;
          if (Square[s] == slider || Square[s] == queen)
            return true;
          break;
        }
      }
      return false;
    }

    /// <summary>The square of the king of that colour, or -1 if it has none.</summary>
    public int KingSquare(int colour)
    {
      return Array.IndexOf(Square, Piece.King | colour);
    }

    /// <summary>Whether the side to move is in check.</summary>
    public bool InCheck()
    {
      int king = KingSquare(SideToMove);
      return king >= 0 && IsAttacked(king, SideToMove ^ 1);
    }

    /// <summary>Whether nothing but kings is left on the board.</summary>
    public bool OnlyKings()
    {
      foreach (int piece in Square)
        if (piece != Piece.Empty && (piece & Piece.Type) != Piece.King)
          return false;
      return true;
    }

    /// <summary>The board as text, rank 8 first: upper case White, lower case Black, '.' empty.</summary>
    public override string ToString()
    {
      StringBuilder text = new StringBuilder();
      for (int row = 0; row < 8; row++)
      {
        text.Append(8 - row).Append(' ');
        for (int file = 0; file < 8; file++)
        {
          int piece = Square[row * 8 + file];
          char letter = piece == Piece.Empty ? '.' : PieceLetter(piece);
          text.Append(' ').Append(IsColour(piece, Piece.Black) ? char.ToLowerInvariant(letter) : letter);
        }
        text.Append('\n');
      }
      text.Append("   a b c d e f g h\n");
      text.Append(SideToMove == Piece.White ? "White" : "Black").Append(" to move");
      return text.ToString();
    }
  }
}
