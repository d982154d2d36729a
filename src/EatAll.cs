/*
 * Runs the level mode where the player's pieces must capture every monster on the board. StartMode
 * loads the level, counts monsters and sets either a move limit or a time limit. PieceMoved
 * captures, moves and checks for promotion, and stores the move in static fields so
 * FinishPieceMoved can finish it either at once or after a pending promotion. FinishPieceMoved
 * lets monsters act, then checks for the win and counts down a move. All counters are static, so
 * every instance shares them, and only StartMode resets them.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

public class EatAll : GameMode
{
    /// <summary>
    /// numMonsters is the goal and grows during play when Copy monsters duplicate; monstersEated
    /// counts captures and drives the points slider.
    /// </summary>
    public static int numMonsters, monstersEated;

    public static string limit;
    public static int timeLimit;
    public static int movesLimit;

    /// <summary>
    /// Set by PieceMoved and read by FinishPieceMoved, which may run later than PieceMoved when a
    /// promotion is pending.
    /// </summary>
    public static bool monsterEated;

    public static Piece piece;
    public static int newX, newY;

    public EatAll()
    {
    }

    public override void StartMode()
    {
        Board.Clean();
        Game.instance.CleanFire();
        Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));

        monstersEated = 0;
        numMonsters = Board.GetNumMonsters();

        float timeLimit = Files.GetTime(Game.numLevel);
        int movesLimit = Files.GetLimitNumMoves(Game.numLevel);

        // A time limit of zero selects the move-limited variant, which starts unpaused; a nonzero
        // time limit starts paused and hands over to the GetReady countdown.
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
        PointsSlider.slider.Reset(0, numMonsters, 1.5f);

        // On the first level of the first package every Piece on the board blinks.
        if (Game.numLevel == 0 && Game.numLevelPackage == 0)
        {
            GameObject piece;

            GameObject[,] boardArray = Board.boardArray;
            int width = boardArray.GetLength(0);
            int height = boardArray.GetLength(1);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    piece = boardArray[x, y];
                    if (piece != null && piece.GetComponent<Piece>() != null)
                    {
                        piece.GetComponent<Piece>().Blink(1000);
                    }
                }
            }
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
        GameButtons.instance.Invoke("CompleteLoad", 2);
        Game.instance.UpdateAll();
    }

    public override void Lose()
    {
        // Reaching the limit with every monster eaten still counts as a win.
        if (numMonsters == monstersEated)
            Success();
        else
        {
            // Otherwise stars come from the captured share. Any nonzero star count records the
            // level as completed; zero stars loads the lose screen and reports a failed
            // progression to GameAnalytics.
            Game.numStars = CalculateStars();
            if (Game.numStars > 0)
            {
                SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
                GameButtons.instance.Invoke("CompleteLoad", 2);
            }
            else
            {
                GameButtons.instance.Invoke("LoseLoad", 0.5f);
                GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"), Game.numLevel.ToString("D2"));
            }
        }
    }

    public static int CalculateStars()
    {
        // Multiplying by 1f forces float division: 3 of 4 monsters gives 0.75 rather than integer
        // 0.
        float percent = 1f * monstersEated / numMonsters;
        return Globals.CalculateStars(percent);
    }

    public override void PieceMoved(Piece p, int nX, int nY)
    {
        piece = p;
        newX = nX;
        newY = nY;

        // An occupied target cell is captured: its object is removed before the piece moves in,
        // and the capture counts toward the goal.
        if (!Board.CellIsFree(newX, newY))
        {
            Board.RemoveCellObject(newX, newY);
            ParticleManager.particleManager.CreateTakePieceParticle(newX, newY);

            monstersEated++;
            monsterEated = true;

            PointsSlider.slider.UpdateSlider(monstersEated);
        }
        else
        {
            monsterEated = false;
        }

        Board.MoveCellObject(piece, newX, newY);

        // A pending promotion means FinishPieceMoved is not called here; the static fields above
        // keep the move's data until then.
        bool promoted = PlayChess.Promotion(piece, piece.x, piece.y, newX, newY);
        if (!promoted)
        {
            FinishPieceMoved();
        }
    }

    public override void FinishPieceMoved()
    {
        // Monsters act before the win check. Copy is skipped on any move that captured, so the
        // capture that reaches numMonsters cannot be offset by a new copy.
        MonstersSpecialAbility(monsterEated);

        if (numMonsters == monstersEated)
        {
            Success();
            return;
        }

        // Only the move-limited variant uses up a move here; a winning move returns before this
        // point.
        if (limit == "Moves")
        {
            CountDownMoves.countDown.Moved();
        }
    }

    private static void MonstersSpecialAbility(bool monsterEated)
    {
        // Monsters are gathered first and acted on afterwards, so copies added to the board during
        // this pass do not act until the next move.
        List<GameObject> monsters = new List<GameObject>();

        #region Collect monsters

        GameObject cellObject;
        GameObject[,] boardArray = Board.boardArray;
        int width = boardArray.GetLength(0);
        int height = boardArray.GetLength(1);
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                cellObject = boardArray[x, y];
                if (cellObject != null && cellObject.GetComponent<Monster>() != null)
                {
                    monsters.Add(cellObject);
                }
            }
        }

        #endregion Collect monsters

        foreach (GameObject monsterObject in monsters)
        {
            Monster monster = monsterObject.GetComponent<Monster>();
            switch (monster.monster)
            {
                case MonsterType.Eat:
                    //Nothing.
                    break;

                case MonsterType.Move:
                    // Random.Range with integer bounds excludes the maximum, so the range 1..3
                    // gives each monster a one-in-three chance per move.
                    if (Random.Range(1, 4) == 1)
                    {
                        List<Vector2> positions = new List<Vector2>();

                        int x = monster.x;
                        int y = monster.y;
                        // Scans the 3x3 block around the monster, skips cells off the board, and
                        // keeps the free ones as candidate destinations.
                        for (int i = -1; i <= 1; i++)
                        {
                            for (int j = -1; j <= 1; j++)
                            {
                                if (!(Board.InRange(x + i) && Board.InRange(y + j)))
                                    continue;
                                else if (Board.CellIsFree(x + i, y + j))
                                    positions.Add(new Vector2(x + i, y + j));
                            }
                        }
                        if (positions.Count > 0)
                        {
                            Vector2 newPosition = positions[Random.Range(0, positions.Count)];

                            monster.MoveToCellComputer((int)newPosition.x, (int)newPosition.y);
                        }
                    }
                    break;

                case MonsterType.Copy:
                    // Copies only on moves without a capture, using the same one-in-three roll and
                    // neighbour search as Move.
                    if (!monsterEated && Random.Range(1, 4) == 1)
                    {
                        List<Vector2> positions = new List<Vector2>();

                        int x = monster.x;
                        int y = monster.y;

                        for (int i = -1; i <= 1; i++)
                        {
                            for (int j = -1; j <= 1; j++)
                            {
                                if (!(Board.InRange(x + i) && Board.InRange(y + j)))
                                    continue;
                                else if (Board.CellIsFree(x + i, y + j))
                                    positions.Add(new Vector2(x + i, y + j));
                            }
                        }

                        if (positions.Count > 0)
                        {
                            Vector2 newPosition = positions[Random.Range(0, positions.Count)];

                            Board.instance.AddMonster((int)newPosition.x, (int)newPosition.y, monster.monster, monster.color);

                            // The new monster raises the goal, and the slider's maximum follows so
                            // the bar stays proportional.
                            numMonsters++;
                            PointsSlider.slider.UpdateMaxSlider(numMonsters);
                        }
                    }
                    break;

                // Create, Belzebut and Moves monsters take no action in this mode.
                case MonsterType.Create:
                    break;

                case MonsterType.Belzebut:
                    break;

                case MonsterType.Moves:
                    break;
            }
        }
    }
}
