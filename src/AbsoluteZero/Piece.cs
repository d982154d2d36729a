/*
 * The constants let a kind and a colour share one int: mask Type (14) covers the even kinds Pawn 2
 * to King 12, and mask Colour (1) holds White 0 or Black 1.
 */
namespace AbsoluteZero
{
  static class Piece
  {
    public const int Type   = 14;
    public const int Colour = 01;

    //  Colour

    public const int White = 00;
    public const int Black = 01;

    //  Type

    public const int Min    = 02;
    public const int Max    = 13;
    public const int Empty  = 00;
    public const int Pawn   = 02;
    public const int Knight = 04;
    public const int Bishop = 06;
    public const int Rook   = 08;
    public const int Queen  = 10;
    public const int King   = 12;
  }
}
