/// <summary>
/// The kinds of monster in Monster.monster, numbered as Files.ReadBoardFromFile gives them to the
/// letters a, c, d, e, f and g.
/// </summary>
public static class MonsterType
{
    public const int Eat = 0;
    public const int Move = 1;
    public const int Copy = 2;
    public const int Create = 3;
    public const int Belzebut = 4;
    public const int Moves = 5;
}
