/*
 * Checks User's star arithmetic, the problem and cup counts of Files, and the analytics message of
 * a completed level, each on a fresh profile.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void TheStarTotalWeighsMapsTimeTrialsAndPlayChess()
    {
        User user = TestGame.NewProfile();
        user.mapsSave[0].stars[0][0] = 3;
        user.mapsSave[1].stars[0][0] = 3;
        user.mapsSave[3].stars[2][4] = 1;
        user.mapsSave[2].timeTrial[0] = 10;
        user.mapsSave[1].playChess[0] = 3;
        user.mapsSave[3].playChess[1] = 2;

        // The expected sum fixes the weighting: maps 0–3 weigh 1, 2, 4 and 8, a time-trial point
        // counts 3 and a play-chess star 10. That gives 3 + 6 + 8 + 120 + 60 + 160 = 357.
        Assert.Equal(3 + 6 + 8 + 10 * 3 * 4 + 3 * 10 * 2 + 2 * 10 * 8, user.GetNumStars());
        // Map 1's plain stars are 3, unweighted and without its play-chess result. Cups come from
        // a play-chess 3 (map 1) and a time trial of 10 (map 2), but not from a play-chess 2 (map
        // 3).
        Assert.Equal(3, user.GetNumStarsInMap(1));
        Assert.Equal(1, user.GetNumCupsInMap(1));
        Assert.Equal(1, user.GetNumCupsInMap(2));
        Assert.Equal(0, user.GetNumCupsInMap(3));
    }

    [Theory]
    [InlineData(0, 0, 0f)]
    [InlineData(249, 0, 249 / 250f)]
    [InlineData(250, 1, 0f)]
    [InlineData(4001, 3, 1 / 6000f)]
    [InlineData(20000, 5, 1f)]
    public void ThePieceEarnedAndTheShareToTheNext(int stars, int piece, float percent)
    {
        // The rows fix the thresholds. Piece 1 comes at 250 stars, counted from 0. Piece 3 starts
        // at 4000 with 6000 more to the next, so 4001 gives 1/6000. At 20000 the share is 1. The
        // comparison uses 4 decimal places.
        User user = TestGame.NewProfile();
        user.mapsSave[0].stars[0][0] = stars;
        Assert.Equal(piece, user.GetNumPiece());
        Assert.Equal(percent, user.GetPercentToNextPiece(), 4);
    }

    [Fact]
    public void FilesCountTheProblemsAndCupsOfEachMap()
    {
        TestGame.NewProfile();
        TestGame.Load("Map1");
        // Map 0's problem count must equal the sum over its packages 0–3.
        Assert.Equal(Enumerable.Range(0, 4).Sum(p => Files.GetNumProblemsInPackage(0, p)), Files.GetNumProblemsInMap(0));
        Assert.Equal(2, Files.GetNumProblemsInMap(1));
        Assert.Equal(1, Files.GetNumCupsInMap(0));
        Assert.Equal(1, Files.GetNumCupsInMap(3));
    }

    [Fact]
    public void ACompletedLevelReachesTheAnalyticsStandIn()
    {
        TestGame.NewProfile();
        Levels.numMap = 2;
        Game.numLevelPackage = 4;
        Game.numLevel = 7;
        // The map, package and level statics are set to the same values as the arguments, so the
        // message is the same whichever the call reads. Package and level appear zero-padded to
        // two digits, as 04 and 07.
        SaveLoad.savedUser.CompletedLevel(2, 4, 7, 3);
        Assert.Contains("GameAnalytics: GAProgressionStatusComplete level 2:04 07 score 3", Debug.messages);
    }
}
