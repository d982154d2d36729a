/*
 * Saves a full profile and reads it back through TestGame.Saved to check that each set field
 * survives. It also checks that UpdateVersion moves a version-21 profile into map 0. That older
 * profile keeps its progress in its own stars, timeTrial and playChess fields and has no maps.
 */
using Xunit;

public class ProfilesTests
{
    [Fact]
    public void AFullProfileIsSavedAndReadBackAtTheNextStart()
    {
        User user = TestGame.NewProfile();
        user.name = "Dana";
        user.language = 2;
        user.pieces = 1;
        user.autoOn = true;
        user.musicOn = false;
        for (int map = 0; map < Globals.numMaps; map++)
            for (int package = 0; package < Globals.numPackages; package++)
            {
                for (int level = 0; level < Globals.numLevelsInPackage; level++)
                    user.mapsSave[map].stars[package][level] = (map + package + level) % 4;
                user.mapsSave[map].timeTrial[package] = package;
                user.mapsSave[map].playChess[package] = package % 4;
            }
        SaveLoad.savedUsers.AddUser("Second");
        // A second user is added and the first made current again, so GetCurrentUser must return
        // the first one by index.
        SaveLoad.savedUsers.ChangeCurrentUser(0);

        Users read = TestGame.Saved();

        Assert.Equal(2, read.users.Count);
        User back = read.GetCurrentUser();
        Assert.Equal("Dana", back.name);
        Assert.Equal("Second", read.users[1].name);
        Assert.Equal(2, back.language);
        Assert.Equal(1, back.pieces);
        Assert.True(back.autoOn);
        Assert.False(back.musicOn);
        Assert.Equal(user.GetNumStars(), back.GetNumStars());
        Assert.Equal(3, back.mapsSave[3].stars[9][23]);
        Assert.Equal(9, back.mapsSave[2].timeTrial[9]);
        Assert.Equal(1, back.mapsSave[1].playChess[5]);
    }

    [Fact]
    public void AProfileOlderThanVersion22IsUpgradedWithItsProgressInTheFirstMap()
    {
        User user = TestGame.NewProfile();
        user.numVersion = 21;
        user.mapsSave = new MapSave[0];
        user.stars = new int[Globals.numPackages][];
        for (int package = 0; package < Globals.numPackages; package++)
            user.stars[package] = new int[Globals.numLevelsInPackage];
        user.stars[2][4] = 3;
        user.timeTrial = new int[Globals.numPackages];
        user.timeTrial[1] = 7;
        user.playChess[5] = 2;
        // Saved before reading back, so the upgrade runs on the stored old-format profile.
        SaveLoad.Save();

        User old = TestGame.Saved().GetCurrentUser();
        old.UpdateVersion();

        Assert.Equal(22, old.numVersion);
        Assert.Equal(Globals.numMaps, old.mapsSave.Length);
        Assert.Equal(Globals.numLevelsInPackage, old.mapsSave[3].stars[9].Length);
        Assert.Equal(3, old.mapsSave[0].stars[2][4]);
        Assert.Equal(7, old.mapsSave[0].timeTrial[1]);
        Assert.Equal(2, old.mapsSave[0].playChess[5]);
        // Map 0 weighs 1: 3 level stars, plus 7 time-trial points × 3, plus 2 play-chess stars ×
        // 10, gives 44.
        Assert.Equal(3 + 7 * 3 + 2 * 10, old.GetNumStars());
    }
}
