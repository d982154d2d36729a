/// <summary>
/// Serializable record of one puzzle with its mode, positions, moves, time and difficulty.
/// </summary>
[System.Serializable]
public class Problem {
    public string mode;
    public string position;
    public string positionBefore;
    public string positionAfter;
    public string moves;
    public int time;
    public int difficulty;
}
