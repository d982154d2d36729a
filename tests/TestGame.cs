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
}
