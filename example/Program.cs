// The start: plays the host game's part. Loads the stand-in scene, calls GameHook.Hook() as the
// game does, GameHook.YanStart() after each later scene load, then runs one frame per line of
// standard input and prints what a player would see when it changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: example <StreamingAssets folder> [scene]");
            return 2;
        }
        Engine.Reset();
        Application.streamingAssetsPath = Path.GetFullPath(args[0]);
        Engine.LoadScene(args.Length > 1 ? args[1] : "SchoolScene");
        GameHook.Hook();
        SceneManager.sceneLoaded += (scene, mode) => GameHook.YanStart();

        string shown = "";
        string line;
        while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
        {
            Engine.Frames(line);
            string screen = Screen();
            if (screen != shown)
            {
                Console.WriteLine("-- frame " + Engine.FrameCount + " --");
                Console.Write(screen);
                shown = screen;
            }
        }
        if (Engine.QuitRequested) Console.WriteLine("-- frame " + Engine.FrameCount + ": the game quit --");
        return 0;
    }

    /// <summary>What a player sees: the scene, the PrayWindow rows with the highlighted one marked, subtitles, GUI text and images.</summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        s.AppendLine("scene: " + Application.loadedLevelName);
        GameObject window = GameObject.Find("PrayWindow");
        if (window != null)
        {
            Transform highlight = window.transform.Find("Highlight");
            foreach (UILabel label in window.GetComponentsInChildren<UILabel>().OrderByDescending(l => l.transform.localPosition.y))
            {
                bool marked = highlight != null && Math.Abs(highlight.localPosition.y - label.transform.localPosition.y) < 0.5f;
                s.AppendLine((marked ? " > " : "   ") + label.text);
            }
        }
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name.Contains("Subtitle") && l.text != ""))
            s.AppendLine("subtitle: " + label.text);
        foreach (var drawn in GUI.Drawn)
            s.AppendLine("gui " + drawn.rect.x + "," + drawn.rect.y + ": " + drawn.text);
        return s.ToString();
    }
}
