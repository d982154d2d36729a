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
    public void AProfileOlderThanVersion22IsUpgradedWithEmptyMaps()
    {
        User user = TestGame.NewProfile();
        user.numVersion = 21;
        user.mapsSave = new MapSave[0];
        SaveLoad.Save();

        User old = TestGame.Saved().GetCurrentUser();
        old.UpdateVersion();

        Assert.Equal(22, old.numVersion);
        Assert.Equal(Globals.numMaps, old.mapsSave.Length);
        Assert.Equal(Globals.numLevelsInPackage, old.mapsSave[3].stars[9].Length);
        Assert.Equal(0, old.GetNumStars());
    }
}
