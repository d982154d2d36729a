// The host does Unity's part: it sets the PlayerPrefs file, registers the scenes, loads scene 0 and
// runs the frames for the seconds given (10 by default), then prints the active panels and texts.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10;
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        Scenes.Register();
        Engine.LoadScene(Engine.SceneName(0));
        Engine.Run(seconds);

        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (GameObject panel in Scenes.panels)
            if (panel != null && panel.activeInHierarchy)
                Console.WriteLine("Panel: " + panel.name);
        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Text"))
            Console.WriteLine(text.name + ": " + text.GetComponent<Text>().text);
    }
}
