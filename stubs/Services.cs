// Stand-in for the engine's services (not the engine itself): Time, Input with KeyCode, Debug,
// PlayerPrefs kept in a text file, Resources with registered assets and blank placeholders, Gizmos and
// the Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None, A, D, E, F, Q, Space
    }

    /// <summary>A key pressed or released is seen for one frame, held until released.</summary>
    public static class Input
    {
        private static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        internal static void Press(KeyCode key)
        {
            if (s_Held.Add(key)) s_Down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            if (s_Held.Remove(key)) s_Up.Add(key);
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
        }

        internal static void Clear()
        {
            s_Held.Clear();
            EndFrame();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>
    /// Kept in a text file of key=value lines: the path in PLAYERPREFS_FILE, else PlayerPrefs.txt in the
    /// working folder. A missing int reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> s_Values;
        private static string s_Path;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                    if (string.IsNullOrEmpty(s_Path)) s_Path = "PlayerPrefs.txt";
                    s_Values = new Dictionary<string, int>();
                    if (File.Exists(s_Path))
                    {
                        foreach (string line in File.ReadAllLines(s_Path))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0) s_Values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                        }
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(s_Path, s_Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        internal static void Unload() { s_Values = null; }
    }

    /// <summary>
    /// An asset the example registered for the path, else a blank placeholder made once per path: a
    /// template GameObject outside the scene holding a T, a 1 s AudioClip, or a SpriteAtlas.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!s_Assets.TryGetValue(path, out asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(AudioClip)) asset = new AudioClip(name, 1);
                else if (typeof(T) == typeof(SpriteAtlas)) asset = new SpriteAtlas();
                else
                {
                    var template = new GameObject(name, false);
                    if (typeof(T) != typeof(GameObject)) template.AddComponent(typeof(T));
                    asset = template;
                }
                s_Assets[path] = asset;
            }
            GameObject go = asset as GameObject;
            if (go != null && typeof(T) != typeof(GameObject)) return go.GetComponent<T>();
            return asset as T;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}
