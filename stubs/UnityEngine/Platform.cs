// Stand-in for Unity's Screen, Input, PlayerPrefs, QualitySettings and Debug: input comes from the host, prefs live in memory for the run, logs go to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }

    // What the host set: a tap holds mouse button 0 down for one frame; axes keep their value until set again.
    public static class Input
    {
        static bool tapped;
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tapped;
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static void ResetInputAxes()
        {
            axes.Clear();
            tapped = false;
        }

        // Host: press mouse button 0 at the screen point for the next frame.
        public static void Tap(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            tapped = true;
        }

        // Host: set an axis such as "Horizontal" or "Mouse X".
        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        // Engine: called at the end of each frame; the tap is over.
        public static void EndFrame()
        {
            tapped = false;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        public static void Save()
        {
        }
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
    }

    public static class Debug
    {
        static void Write(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogError(object message) { Write(message); }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
            Console.WriteLine("DrawRay " + start + " " + dir);
        }
    }
}
