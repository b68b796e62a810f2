// A stand-in for the Unity engine: resources, preferences, scenes, sound, coroutines' waits and
// the handheld activity indicator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> kinds = new Dictionary<string, Func<Object>>
        {
            [".png"] = () => new Texture2D(),
            [".wav"] = () => new AudioClip(),
            [".ttf"] = () => new Font(),
        };

        /// <summary>
        /// Finds the file under Resources/ by its path without extension, in any letter case; null
        /// where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            var folder = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            var file = folder.Exists
                ? folder.EnumerateFiles(Path.GetFileName(path) + ".*", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive })
                    .FirstOrDefault(f => kinds.ContainsKey(f.Extension))
                : null;
            if (file == null)
                return null;
            var asset = kinds[file.Extension]();
            // Here the asset's name is the whole given path, folders included, whereas Unity names
            // a loaded asset by its file name alone.
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> Stored = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => Stored.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => Stored.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Stored[key] = value;
        public static void SetString(string key, string value) => Stored[key] = value;
        /// <summary>
        /// Save only records a line, whereas Unity writes the preferences to disk. The LoadLevel
        /// calls below likewise only record a line and load no scene.
        /// </summary>
        public static void Save() => Engine.Say("PlayerPrefs.Save");
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.Say($"LoadLevel {index}");
        public static void LoadLevel(string name) => Engine.Say($"LoadLevel \"{name}\"");

        public static AsyncOperation LoadLevelAsync(int index)
        {
            Engine.Say($"LoadLevelAsync {index}");
            return new AsyncOperation();
        }
    }

    /// <summary>Its progress rises by a quarter each frame after it starts, until it is done.</summary>
    public class AsyncOperation
    {
        readonly int started = Engine.frame;
        public float progress => Math.Min(1f, (Engine.frame - started) * 0.25f);
        public bool isDone => progress >= 1f;
    }

    public class WaitForSeconds
    {
        public readonly float until;
        public WaitForSeconds(float seconds) { until = Engine.time + seconds; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() => Engine.Say("AudioSource.Play");
        public void Stop() => Engine.Say("AudioSource.Stop");
        public void PlayOneShot(AudioClip clip) => Engine.Say($"AudioSource.PlayOneShot {clip?.name ?? "none"}");
    }

    public static class AudioListener
    {
        static bool paused;
        public static bool pause
        {
            get => paused;
            set { paused = value; Engine.Say($"AudioListener.pause = {value}"); }
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Engine.Say($"Handheld.SetActivityIndicatorStyle {style}");
        public static void StartActivityIndicator() => Engine.Say("Handheld.StartActivityIndicator");
        public static void StopActivityIndicator() => Engine.Say("Handheld.StopActivityIndicator");
    }
}
