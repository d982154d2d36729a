/*
 * Loads scenes straight from the host's table and runs their frames. It covers the splash fading
 * into the menu, the story's timed move to the map choice, and a pass over all nine scenes.
 * TestGame.Run fails any step in which a script threw.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSplashFadesOutIntoTheMenuWhichShowsTheBetaExpired()
    {
        TestGame.NewProfile();
        TestGame.Load(Engine.SceneName(0));
        TestGame.Run(0.1f);
        Assert.Equal("PELROTIA CHESS", GameObject.Find("Text_pelrotia chess").GetComponent<Text>().text);

        // At 3.6 seconds the splash is still up and part way through its fade, with its alpha
        // strictly between 0 and 1.
        TestGame.Run(3.5f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.InRange(GameObject.Find("SplashScreen").GetComponent<Image>().color.a, 0.01f, 0.99f);

        TestGame.Run(1.5f);
        Assert.Equal("Menu", Application.loadedLevelName);
        // A new profile's menu opens on the beta-expired panel, not the language choice.
        Assert.True(MenuScript.instance.BetaExpirePanel.activeSelf);
        Assert.False(MenuScript.instance.chooseLanguagePanel.activeSelf);
    }

    [Fact]
    public void TheStoryMovesOnToChooseMapAfterElevenAndAHalfSeconds()
    {
        TestGame.Load("Story");
        // The switch must fall between 11.4 and 11.6 seconds.
        TestGame.Run(11.4f);
        Assert.Equal("Story", Application.loadedLevelName);
        TestGame.Run(0.2f);
        Assert.Equal("ChooseMap", Application.loadedLevelName);
    }

    [Fact]
    public void EverySceneOfTheTableLoadsAndRunsItsFirstSeconds()
    {
        TestGame.NewProfile();
        Game.mode = "Puzzles";
        Game.numLevelPackage = 0;
        Game.numLevel = 0;
        for (int index = 0; index < 9; index++)
        {
            // Indices 4 to 7 set numMap to 0 to 3. Other indices keep the last value.
            Levels.numMap = index >= 4 && index < 8 ? index - 4 : Levels.numMap;
            TestGame.Load(Engine.SceneName(index));
            TestGame.Run(3);
        }
        Assert.Equal("Game", Application.loadedLevelName);
    }
}
