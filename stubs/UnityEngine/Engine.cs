// Stand-in for Unity (not on these machines): time, application, saved prefs, input, log, screen and waits.
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    /// <summary>
    /// A fixed sixtieth of a second, unlike Unity, where it is the measured length of the last
    /// frame.
    /// </summary>
    public static float deltaTime => 1f / 60;
    public static float time => Host.frame * deltaTime;
    public static float timeSinceLevelLoad => (Host.frame - Host.loadFrame) * deltaTime;
}

public static class Application
{
    public static int targetFrameRate;
    public static int loadedLevel => 0;
    public static void Quit() => Host.HasQuit = true;
    public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    public static void LoadLevel(int index) => Host.Reload();
}

public static class PlayerPrefs
{
    /// <summary>
    /// Held in memory only, unlike Unity, which saves prefs.
    /// </summary>
    static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
    public static void SetInt(string key, int value) => values[key] = value;
    public static bool HasKey(string key) => values.ContainsKey(key);
}

public enum KeyCode { Escape = 27 }

public static class Input
{
    internal static bool tapped;
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Screen
{
    public static int width => 800;
    public static int height => 480;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForEndOfFrame { }
