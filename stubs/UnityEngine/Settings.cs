// A plain stand-in for the Unity engine: the display, quality and application settings, the
// audio mixer and JSON over public fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Settings
    {
        internal static Resolution[] modes = { new Resolution { width = 1920, height = 1080 } };
        internal static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lane-fighting");

        // The display's modes, as the host declares them; the last is the one in use at start.
        internal static void Display(params Resolution[] list) => modes = list;

        internal static void Reset()
        {
            Screen.currentResolution = modes.Last();
            Screen.fullScreen = true;
            QualitySettings.vSyncCount = 0;
            QualitySettings.SetQualityLevel(3);
            Application.targetFrameRate = -1;
        }
    }

    public struct Resolution
    {
        public int width, height;

        /// <summary>
        /// Gives only width and height, where Unity's Resolution also appends the refresh rate.
        /// </summary>
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        public static Resolution[] resolutions => (Resolution[])Settings.modes.Clone();
        public static Resolution currentResolution { get; internal set; }
        public static bool fullScreen { get; set; }

        /// <summary>
        /// Takes effect at once here; Unity applies a resolution switch only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int vSyncCount { get; set; }

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, names.Length - 1);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath => Directory.CreateDirectory(Settings.dataPath).FullName;

        /// <summary>
        /// Only sets Engine.quit, where Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        // Fills the public fields that the text names; malformed text throws ArgumentException.
        public static T FromJson<T>(string json)
        {
            var data = (T)Activator.CreateInstance(typeof(T), true);
            try
            {
                var root = JsonDocument.Parse(json).RootElement;
                foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (root.TryGetProperty(f.Name, out var value))
                        f.SetValue(data, value.Deserialize(f.FieldType, options));
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException)
            {
                throw new ArgumentException(e.Message, e);
            }
            return data;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true, where Unity returns false for a parameter the mixer
        /// does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
