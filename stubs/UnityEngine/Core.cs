// Stand-in for the Unity engine, which is not rebuilt: time, random numbers, logging, input that the
// host holds, the application, JSON, inspector attributes and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>Excludes max.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// Returns from min up to but excluding max, unlike Unity's float Range, which can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static float value => (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Space, Escape, J, T, U, I, O, P }

    /// <summary>Reads what the host holds; a Down is true in the first frame only.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Set<T>(HashSet<T> held, HashSet<T> down, T input, bool isHeld)
        {
            if (!isHeld) held.Remove(input);
            else if (held.Add(input)) down.Add(input);
        }

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButton(string button) => buttons.Contains(button);
        public static bool GetButtonDown(string button) => buttonsDown.Contains(button);
        public static float GetAxisRaw(string axis) => axes.TryGetValue(axis, out float value) ? value : 0;
        /// <summary>
        /// Returns the raw value, unlike Unity, which smooths keyboard axes over time.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
        public static bool anyKeyDown => keysDown.Count > 0 || buttonsDown.Count > 0;
    }

    public static class Application
    {
        public static string persistentDataPath { get; } = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Assembly-CSharp")).FullName;

        public static event Action quitting;

        /// <summary>
        /// Only raises quitting; Unity's Quit also ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 x 600, where Unity reports the actual screen size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>Public fields of [Serializable] classes, enums as numbers.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility skips, and
        /// ignores private [SerializeField] fields, which Unity includes.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a component here does not add the required one, as Unity
        /// does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// Assets the host added by path, else files under Resources/ beside the assemblies: a .txt is a
    /// TextAsset, any other file a blank Sprite, AudioClip or RuntimeAnimatorController of its name.
    /// </summary>
    public static class Resources
    {
        private static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (Engine.assets.TryGetValue(path, out Object asset)) return asset as T;
            if (loaded.TryGetValue((path, typeof(T)), out Object known)) return (T)known;
            string folder = Path.Combine(root, Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object found = file.EndsWith(".txt") ? new TextAsset(File.ReadAllText(file))
                : typeof(T) == typeof(AudioClip) ? new AudioClip()
                : typeof(T) == typeof(RuntimeAnimatorController) ? new RuntimeAnimatorController()
                : new Sprite();
            found.name = Path.GetFileName(path);
            return (T)(loaded[(path, typeof(T))] = found as T);
        }

        public static Object[] LoadAll(string path) =>
            Engine.assets.Where(a => a.Key.StartsWith(path + "/")).OrderBy(a => a.Key).Select(a => a.Value).ToArray();
    }
}
