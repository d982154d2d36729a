// What the tests share: one PlayerPrefs file of their own, the host's scene table, a fresh
// profile, a scene loaded directly, frames run, and the mouse as the game receives it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
    static TestGame()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".json");
        Scenes.Register();
    }

    /// <summary>Starts over with one new profile, as a first run does.</summary>
    public static User NewProfile(bool fullVersion = false)
    {
        SaveLoad.isSaving = true;
        SaveLoad.savedUsers = new Users(true);
        SaveLoad.savedUser.fullVersion = fullVersion;
        SaveLoad.Save();
        Levels.numPackage = -1;
        Levels.numMap = 0;
        return SaveLoad.savedUser;
    }

    /// <summary>The profiles as the next start reads them back from PlayerPrefs.</summary>
    public static Users Saved()
    {
        User current = SaveLoad.savedUser;
        Users users = SaveLoad.Load();
        SaveLoad.savedUser = current;
        return users;
    }

    public static void Load(string scene)
    {
        Engine.Reset();
        Engine.LoadScene(scene);
    }

    /// <summary>Runs the frames of that many seconds; no script may have thrown.</summary>
    public static void Run(float seconds)
    {
        Engine.Run(seconds);
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>A panel of the loaded scene, open or closed.</summary>
    public static GameObject Panel(string name)
    {
        return Scenes.panels.Find(panel => panel.name == name);
    }

    /// <summary>The map loaded, its package opened and the level clicked: the Game scene with its instructions.</summary>
    public static void OpenLevel(int numMap, int package, int level)
    {
        OpenPackage(numMap, package);
        Levels.levels.PanelLevelClick(level);
        Run(0.1f);
    }

    public static void OpenPackage(int numMap, int package)
    {
        Levels.numMap = numMap;
        Load("Map" + (numMap + 1));
        Run(0.1f);
        Levels.levels.LevelClick(package);
    }

    /// <summary>The instructions' OK: the level starts.</summary>
    public static void Ok()
    {
        Instructions.instructions.OkButton();
        Run(0.1f);
    }

    /// <summary>The board cell of a square such as "e4".</summary>
    public static Vector3 Cell(string square)
    {
        return Board.GetCellPosition(square[0] - 'a', 8 - (square[1] - '0'));
    }

    public static GameObject At(string square)
    {
        return Board.boardArray[square[0] - 'a', 8 - (square[1] - '0')];
    }

    /// <summary>Drags the piece on one square to another as the mouse does, then lets the moves play out.</summary>
    public static void Drag(string from, string to, float seconds = 3)
    {
        GameObject piece = At(from);
        Input.mousePosition = Cell(from);
        piece.SendMessage("OnMouseDown");
        Input.mousePosition = Cell(to);
        piece.SendMessage("OnMouseDrag");
        piece.SendMessage("OnMouseUp");
        Run(seconds);
    }

    /// <summary>Taps the piece, then the lit cell it should go to.</summary>
    public static void Tap(string from, string to, float seconds = 3)
    {
        GameObject piece = At(from);
        Input.mousePosition = Cell(from);
        piece.SendMessage("OnMouseDown");
        piece.SendMessage("OnMouseUp");
        Guide.guideArray[to[0] - 'a', 8 - (to[1] - '0')].SendMessage("OnMouseUpAsButton");
        Run(seconds);
    }
}
