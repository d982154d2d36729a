/*
 * Runs a timed series of random puzzles, reusing the move checking from Puzzles. StartMode starts
 * a countdown chosen by package, picks distinct puzzle indices up front and waits for GetReady.
 * Each Success adds a star and loads the next puzzle until Globals.TimeTrialNumProblems puzzles
 * are solved. Lose records the stars earned so far.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

public class TimeTrial : Puzzles
{
    private static List<int> randArr;
    /// <summary>
    /// Indexed by Game.numLevelPackage, so it covers packages 0 to 9; package 2, for example, gets
    /// 90.
    /// </summary>
    private static float[] timeLimits = { 60, 75, 90, 120, 120, 120, 120, 120, 180, 180 };

    public TimeTrial()
    {
    }

    public override void StartMode()
    {
        Game.instance.helpButton.SetActive(false);
        Board.Clean();
        Game.instance.CleanFire();
        Game.numMove = 0;

        CountDownTime.countDown.gameObject.SetActive(true);
        CountDownTime.Reset(timeLimits[Game.numLevelPackage]);

        TimeTrialStars.timeTrialStars.gameObject.SetActive(true);
        TimeTrialStars.Reset();

        CreateRandomArray();

        GetReady.GetReadyStart();

        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"));
    }

    public override void Success()
    {
        Game.paused = true;
        Game.piecesActive = false;

        PieceAndMonster.instance.AnimatePiece();

        TimeTrialStars.AddStar();

        if (TimeTrialStars.numStars == Globals.TimeTrialNumProblems)
        {
            SaveLoad.savedUser.CompletedTimeTrial(Levels.numMap, Game.numLevelPackage, TimeTrialStars.numStars);
            GameButtons.instance.Invoke("TimeTrialFinishedLoad", 2);
            Game.instance.UpdateAll();
        }
        else
        {
            CreateRandomProblem();
        }
    }

    public override void Lose()
    {
        SaveLoad.savedUser.CompletedTimeTrial(Levels.numMap, Game.numLevelPackage, TimeTrialStars.numStars);
        GameButtons.instance.Invoke("TimeTrialFinishedLoad", 2);
    }

    public override void Mistake()
    {
        GameAnalytics.NewDesignEvent("Game:TimeTrial:Mistake:Pacakge" + Game.numLevelPackage.ToString("D2"));
    }

    internal static void CreateRandomArray()
    {
        randArr = new List<int>();
        for (int i = 0; i < Globals.TimeTrialNumProblems; i++)
        {
            // Draws again until the index is unused and its mode is Puzzles, so the file needs at
            // least TimeTrialNumProblems such entries for the loop to finish.
            int arrNum = Random.Range(0, Files.GetNumProblems());

            while (randArr.Contains(arrNum) || Files.GetMode(arrNum) != "Puzzles")
                arrNum = Random.Range(0, Files.GetNumProblems());

            randArr.Add(arrNum);
        }
    }

    internal static void CreateRandomProblem()
    {
        // The star count doubles as the position in randArr: after two solved puzzles, randArr[2]
        // is loaded.
        Game.numLevel = randArr[TimeTrialStars.numStars];
        Game.numMove = 0;

        Board.Clean();
        Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));
        Files.ReadMoveFromFile(Files.GetMove(Game.numLevel, Game.numMove), "");

        Game.numMoves = Files.GetNumMoves(Game.numLevel);

        Game.piecesActive = true;
        Game.paused = false;
    }
}
