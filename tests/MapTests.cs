/*
 * Checks the map scene's level screen. Each test makes a profile with TestGame and writes stars,
 * cups and timings into its saved maps. It then opens a map, clicks packages and buttons through
 * the Levels script, and reads what the scene shows. OpenMap sets the static Levels.numMap before
 * the load and builds the scene name from it, so map 0 opens Map1. Shown and ButtonNumbers read a
 * package's marks and the numbers of the panel's visible buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// The tenth of a second of frames after the load lets the loaded scene's scripts run before
    /// Levels.levels is read; numMap 2 loads Map3.
    /// </summary>
    static Levels OpenMap(int numMap)
    {
        Levels.numMap = numMap;
        TestGame.Load("Map" + (numMap + 1));
        TestGame.Run(0.1f);
        return Levels.levels;
    }

    /// <summary>
    /// Reads activeSelf, so a mark counts as shown even when its package object is hidden. A child
    /// name that is not there ends the test with a null reference exception rather than false.
    /// </summary>
    static bool Shown(string level, string child)
    {
        return GameObject.Find(level).transform.FindChild(child).gameObject.activeSelf;
    }

    /// <summary>
    /// Only active buttons are kept, in panelLevels order, so a package with fewer levels than
    /// buttons gives a shorter array.
    /// </summary>
    static string[] ButtonNumbers()
    {
        return Levels.panelLevels.Where(b => b.activeSelf).Select(b => b.GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void TheMapShowsEachPackageWithItsStarsCupsAndTotal()
    {
        // The true argument gives the full version, as the fourth-package test shows through
        // LockNew.
        User user = TestGame.NewProfile(true);
        // Two stars on each of package 0's 13 levels, the count asserted below, should show Star2
        // but not Star3 on Level_0. Package 1 gets three stars on its first level only.
        for (int level = 0; level < 13; level++)
            user.mapsSave[0].stars[0][level] = 2;
        user.mapsSave[0].timeTrial[0] = 10;
        user.mapsSave[0].stars[1][0] = 3;
        OpenMap(0);

        Assert.Equal(13, Files.GetNumProblemsInPackage(0, 0));
        Assert.True(Shown("Level_0", "Star2"));
        Assert.False(Shown("Level_0", "Star3"));
        Assert.True(Shown("Level_0", "CupTimeTrial"));
        Assert.False(Shown("Level_0", "CupPlayChess"));
        Assert.False(Shown("Level_1", "Star1"));
        Assert.False(Shown("Level_1", "Lock"));
        Assert.True(GameObject.Find("Level_0").GetComponent<Animator>().GetBool("flashing"));
        // Opening the map is expected to clear firstTime.
        Assert.False(user.firstTime);
        // Nine more seconds pass before the stars counter's text is compared with the user's star
        // total.
        TestGame.Run(9);
        Assert.Equal(user.GetNumStars().ToString(), GameObject.Find("StarsCounter").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void APackagePanelNumbersColoursAndStarsItsLevels()
    {
        User user = TestGame.NewProfile();
        user.mapsSave[0].stars[0][1] = 2;
        user.mapsSave[0].timeTrial[0] = 4;
        Levels levels = OpenMap(0);
        int first = Files.GetNumProblemsInPackage(0, 0);

        levels.LevelClick(0);
        Assert.True(levels.Panel.activeSelf);
        Assert.Equal(Enumerable.Range(1, first).Select(n => n.ToString()), ButtonNumbers());
        Assert.Equal(Globals.dic["level0-0"][1], levels.levelNameObject.GetComponent<Text>().text);
        // Level index 1 holds 2 stars, so its Star1 uses the active sprite and its Star2 the
        // inactive one.
        Assert.Equal("StarActive", Levels.panelLevels[1].transform.FindChild("Star1").GetComponent<Image>().sprite.name);
        Assert.Equal("StarInActive", Levels.panelLevels[1].transform.FindChild("Star2").GetComponent<Image>().sprite.name);
        Assert.True(Levels.timeTrial.activeSelf);
        // A time-trial value of 4 should light the large star3 but not star4.
        Assert.Equal("LargeStarActive", Levels.timeTrial.transform.FindChild("star3").GetComponent<Image>().sprite.name);
        Assert.Equal("LargeStarInActive", Levels.timeTrial.transform.FindChild("star4").GetComponent<Image>().sprite.name);
        Assert.False(Levels.playChess.activeSelf);

        levels.LevelClick(1);
        // Package 1's numbering runs on from package 0, so its first button reads first + 1, 14
        // when package 0 has 13 levels.
        Assert.Equal((first + 1).ToString(), ButtonNumbers()[0]);
        Assert.Equal(new Color(1f, 0.2f, 0f, 1f), Levels.panelLevels[0].GetComponent<Image>().color);
        Assert.False(Levels.timeTrial.activeSelf);

        // Cheat is checked both in memory and in what TestGame.Saved reads back, so it must also
        // save.
        levels.Cheat();
        Assert.Equal(3 * Globals.numLevelsInPackage, SaveLoad.savedUser.GetNumStarsInPackage(0, 1));
        Assert.Equal(3 * Globals.numLevelsInPackage, TestGame.Saved().GetCurrentUser().GetNumStarsInPackage(0, 1));

        levels.PanelExit();
        Assert.False(levels.Panel.activeSelf);
        Assert.Equal(-1, Levels.numPackage);
    }

    [Fact]
    public void TheFourthPackageNeedsTheFullVersion()
    {
        // Without the full version, package 3 opens the code panel instead of the package panel,
        // and the LockNew object is in the scene.
        TestGame.NewProfile();
        Levels levels = OpenMap(0);
        levels.LevelClick(3);
        Assert.False(levels.Panel.activeSelf);
        Assert.True(levels.codePanel.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("LockNew"));

        TestGame.NewProfile(true);
        levels = OpenMap(0);
        Assert.Null(GameObject.Find("LockNew"));
        levels.LevelClick(3);
        Assert.True(levels.Panel.activeSelf);
    }

    [Fact]
    public void NumbersRunOnAcrossMapsAndPlayChessShowsOnLaterMaps()
    {
        TestGame.NewProfile(true);
        Levels levels = OpenMap(1);
        levels.LevelClick(0);
        // Map 1's first button is numbered after all of map 0's problems.
        Assert.Equal((Files.GetNumProblemsInMap(0) + 1).ToString(), ButtonNumbers()[0]);
        Assert.True(Levels.playChess.activeSelf);
        Assert.False(Levels.timeTrial.activeSelf);
    }

    [Fact]
    public void AWrongCodeTurnsRedAndUnlocksNothing()
    {
        TestGame.NewProfile();
        Levels levels = OpenMap(0);
        levels.LevelClick(3);
        CodePanel code = levels.codePanel;
        // Any text other than the code should be refused; the panel stays open and the saved
        // profile keeps fullVersion false.
        code.transform.FindChild("Container").FindChild("InputField").GetComponent<InputField>().text = "not the code";
        code.OkButton();

        Assert.Equal(Color.red, code.transform.FindChild("Container").FindChild("Text_wrong code").GetComponent<Text>().color);
        Assert.True(code.gameObject.activeSelf);
        Assert.False(TestGame.Saved().GetCurrentUser().fullVersion);
    }

    [Fact]
    public void NextAndBackMoveBetweenMapsWithTheFullVersion()
    {
        TestGame.NewProfile();
        Levels levels = OpenMap(0);
        // Each load waits for the frames after the button, since a level load takes effect only at
        // the end of a frame.
        levels.NextButton();
        TestGame.Run(0.1f);
        Assert.Equal("Map1", Application.loadedLevelName);
        Assert.True(levels.codePanel.gameObject.activeSelf);

        TestGame.NewProfile(true);
        levels = OpenMap(0);
        foreach (string map in new[] { "Map2", "Map3", "Map4" })
        {
            // Levels.levels is read again after every load rather than through the local from
            // OpenMap.
            Levels.levels.NextButton();
            TestGame.Run(0.1f);
            Assert.Equal(map, Application.loadedLevelName);
        }
        Assert.Equal(3, Levels.numMap);
        Levels.levels.BackButton();
        TestGame.Run(0.1f);
        Assert.Equal("Map3", Application.loadedLevelName);
        Assert.Equal(2, Levels.numMap);
        Levels.levels.ExitButton();
        TestGame.Run(0.1f);
        Assert.Equal("ChooseMap", Application.loadedLevelName);
    }
}
