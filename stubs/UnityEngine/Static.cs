// Stand-in for Unity's static services: Application, Time, Debug, Input, PlayerPrefs and
// AudioListener, with only the members the game's scripts call, plus what the host sets (the
// mouse, the keys, the PlayerPrefs file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum KeyCode { Escape, Menu }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string loadedLevelName { get { return Engine.sceneName; } }

        /// <summary>Loads the scene at the end of this frame; the code after the call still runs.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void LoadLevel(int index) { Engine.pendingScene = Engine.SceneName(index); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit() { Engine.quit = true; }
    }

    public static class Time
    {
        /// <summary>Each frame lasts the same fixed time; nothing waits for the clock.</summary>
        public static float deltaTime { get { return Engine.frameTime; } }

        public static float time { get { return (float)Engine.now; } }
    }

    public static class Debug
    {
        /// <summary>Every message logged so far, for the host and the tests to read.</summary>
        public static readonly List<string> messages = new List<string>();

        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            messages.Add(text);
            Console.WriteLine(text);
        }
    }

    public static class Input
    {
        /// <summary>Set by the host or a test; the camera maps it one to one.</summary>
        public static Vector3 mousePosition;

        /// <summary>The keys pressed down this frame, set by the host or a test; cleared at the frame's end.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Keeps its strings in a JSON file whose path the host sets, so they outlive the program.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                    : new Dictionary<string, string>();
            }
        }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
