// Stand-in for Unity's static services: Time, Input (set by the host each frame), Application,
// PlayerPrefs (in memory), Screen, Debug, Resources, GUI (draws recorded for the host),
// RenderSettings, Physics, ScreenCapture and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float FixedDelta = 0.05f;
        public static float deltaTime = FixedDelta;
        public static float timeScale = 1f;
        public static float time;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape, BackQuote }

    public static class Input
    {
        private static HashSet<string> pressed = new HashSet<string>();
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host sets the keys and buttons pressed in this frame, and the axes.</summary>
        public static void SetFrame(IEnumerable<string> pressedNow, Dictionary<string, float> axesNow)
        {
            pressed = new HashSet<string>(pressedNow);
            axes = axesNow;
        }

        private static string Name(KeyCode k) => k switch
        {
            KeyCode.UpArrow => "up", KeyCode.DownArrow => "down", KeyCode.LeftArrow => "left", KeyCode.RightArrow => "right",
            KeyCode.BackQuote => "`", KeyCode.Return => "return", KeyCode.Escape => "escape", KeyCode.Space => "space",
            _ => k.ToString().ToLowerInvariant()
        };

        public static bool GetKeyDown(string key) => pressed.Contains(key.ToLowerInvariant());
        /// <summary>
        /// Key up reads the same set as key down here, so it is true in the frame the host reports
        /// the key pressed, not on release as in Unity.
        /// </summary>
        public static bool GetKeyUp(string key) => GetKeyDown(key);
        public static bool GetKeyUp(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetButtonDown(string button) => pressed.Contains(button);
        /// <summary>
        /// This is the same test as GetButtonDown: it is true only for buttons in this frame's set,
        /// where Unity's GetButton stays true while the button is held.
        /// </summary>
        public static bool GetButton(string button) => pressed.Contains(button);
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0f;
    }

    public static class Application
    {
        public static string streamingAssetsPath = "";
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetFloat(string key, float v) => values[key] = v;
        public static void SetInt(string key, int v) => values[key] = v;
        public static void SetString(string key, string v) => values[key] = v;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float d) => values.TryGetValue(key, out object v) && v is float f ? f : d;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int d) => values.TryGetValue(key, out object v) && v is int i ? i : d;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string d) => values.TryGetValue(key, out object v) && v is string s ? s : d;
        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public static class Debug
    {
        public static readonly List<string> Logged = new List<string>();
        public static void Log(object message) { Logged.Add(message?.ToString()); Console.Error.WriteLine(message); }
        public static void LogException(Exception e) => Log(e);
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : class =>
            Engine.All(true).OfType<T>().ToArray();
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        /// <summary>What OnGUI drew this frame: text of GUI.Label, or "[image name w x h]" of GUI.DrawTexture, with its rect.</summary>
        public static readonly List<(Rect rect, string text)> Drawn = new List<(Rect, string)>();
        public static Color color = Color.white;
        public static void Label(Rect r, string text) => Drawn.Add((r, text));
        public static void DrawTexture(Rect r, Texture image) =>
            Drawn.Add((r, "[image " + (image == null ? "none" : image.name + " " + image.width + "x" + image.height) + "]"));
        /// <summary>
        /// The scale mode is ignored, so the full rect is recorded whatever mode is asked, unlike
        /// Unity, which fits or crops the image to it.
        /// </summary>
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) => DrawTexture(r, image);
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight = Color.white;
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size at the path.</summary>
        public static void CaptureScreenshot(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Texture2D.BlankPng(Screen.width, Screen.height));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
        public static void LoadScene(string name) => Engine.RequestScene(name);
        public static void LoadScene(int index) => Engine.RequestScene(index >= 0 && index < Engine.BuildOrder.Count ? Engine.BuildOrder[index] : "");
    }
}
