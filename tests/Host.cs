using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game's part as example/ does: a fresh StreamingAssets copy, the scene, GameHook.Hook(), frames of input.</summary>
public sealed class Host
{
    public readonly string Assets;

    public Host(string scene = "SchoolScene")
    {
        Assets = Path.Combine(Path.GetTempPath(), "posemod-" + Guid.NewGuid().ToString("N"));
        string source = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(Assets, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            System.IO.File.Copy(file, target);
        }
        Engine.Reset();
        GameGlobals.Debug = false;
        StudentGlobals.Reset();
        typeof(GameHook).GetField("hooked", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Application.streamingAssetsPath = Assets;
        Engine.LoadScene(scene);
        GameHook.Hook();
        SceneManager.sceneLoaded += (s, m) => GameHook.YanStart();
    }

    public zaltaRix Mod => UnityEngine.Object.FindObjectOfType<zaltaRix>();

    /// <summary>One line of the example's input: "[N] token ...".</summary>
    public Host Do(string line)
    {
        Engine.Frames(line);
        return this;
    }

    public Host Do(params string[] lines) { foreach (string l in lines) Do(l); return this; }

    /// <summary>Moves the highlight down to each row in turn and presses A there.</summary>
    public Host Choose(params int[] rows)
    {
        foreach (int row in rows)
        {
            for (int i = 0; i < 9 && Mod.Selected != row; i++) Do("down");
            Do("A");
        }
        return this;
    }

    /// <summary>Opens the menu in a set-up SchoolScene and chooses the rows.</summary>
    public Host Menu(params int[] rows) => Do("2", "x").Choose(rows);

    public string File(string relative) => Path.Combine(Assets, relative);

    public Host Write(string relative, params string[] lines)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(File(relative)));
        System.IO.File.WriteAllLines(File(relative), lines);
        return this;
    }

    /// <summary>Writes PoseMode/Cutscenes/name.txt and starts it as the Stuff > Cutscenes page does.</summary>
    public Host Play(string name, params string[] lines)
    {
        Write("PoseMode/Cutscenes/" + name + ".txt", lines);
        Mod.StartCutscene(name, false);
        return this;
    }

    /// <summary>The PrayWindow rows top to bottom.</summary>
    public string[] Rows => GameObject.Find("PrayWindow").GetComponentsInChildren<UILabel>().OrderByDescending(l => l.transform.localPosition.y).Select(l => l.text).ToArray();

    public static GameObject Find(string path) => GameObject.Find(path);

    public static StudentScript Student(int id) => Find("Student_" + id).GetComponent<StudentScript>();

    /// <summary>Runs the lines in one frame (OneFrame) in a set-up SchoolScene, with tex.png and PoseMode/Sounds/hi.wav at hand.</summary>
    public static Host Script(params string[] lines)
    {
        Host host = new Host().Do("2");
        System.IO.File.WriteAllBytes(host.File("tex.png"), Texture2D.BlankPng(8, 4));
        System.IO.File.WriteAllBytes(host.File("PoseMode/Sounds/hi.wav"), SceneMenuTests.Wav(0.5f));
        return host.Play("test", new[] { "OneFrame:true" }.Concat(lines).Append("end").ToArray()).Do("1");
    }
}
