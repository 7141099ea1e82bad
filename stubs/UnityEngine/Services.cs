// Stand-in for the Unity engine's services: Time, Random, Input, PlayerPrefs (a file in Engine.dataPath),
// Application, Resources (files beside the program), TextAsset, AudioClip, AudioSource, GUI, GUIText, WWW
// (file:// only; no network here), Debug and the language and reachability enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static int frameCount { get; internal set; }

        /// <summary>Real seconds since the program started.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

    }

    public static class Input
    {
        internal static bool held;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can read as held, and only through the held flag; every other button
            // is always false, unlike Unity, which reads the real mouse.
            return button == 0 && held;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Engine.dataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each Set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        static string Get(string key, string prefix)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith(prefix) ? value.Substring(prefix.Length) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.dataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Engine.dataPath; } }
        public static string streamingAssetsPath { get { return Engine.streamingAssetsPath; } }
        public static SystemLanguage systemLanguage { get { return Engine.systemLanguage; } }
        public static NetworkReachability internetReachability { get { return Engine.internetReachability; } }
        /// <summary>
        /// Fixed text here, where Unity gives the running engine's version string.
        /// </summary>
        public static string unityVersion { get { return "stand-in"; } }

        public static void OpenURL(string url)
        {
            // Nothing is opened; the address is only reported, unlike Unity, which opens it in the
            // browser or the matching app.
            Engine.Report("Application.OpenURL " + url);
        }

        /// <summary>The language of a culture, by its English name ("Chinese (Simplified)" is Chinese).</summary>
        internal static SystemLanguage LanguageOf(CultureInfo culture)
        {
            string name = culture.TwoLetterISOLanguageName == "iv" ? "English" : culture.EnglishName.Split(' ')[0];
            SystemLanguage language;
            return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
        }
    }

    /// <summary>A sound placeholder: a name; nothing is heard.</summary>
    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public override string ToString()
        {
            return text;
        }
    }



    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Nothing plays and nothing ends it: isPlaying stays true until Stop, unlike Unity,
            // where it turns false when a non-looping clip finishes; volume and loop are ignored.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// The empty body plays nothing, unlike Unity, which plays the clip once over whatever else
        /// this source is playing.
        /// </summary>
        public void PlayOneShot(AudioClip one)
        {
        }
    }

    public static class Resources
    {
        /// <summary>A text asset (.json, .txt, .bytes) or a sound (.wav) under Resources/, or null.</summary>
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(Engine.resourcesPath, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
            }
            if (File.Exists(Path.Combine(Engine.resourcesPath, path + ".wav"))) return new AudioClip { name = Path.GetFileName(path) };
            return null;
        }
    }

    public static class GUI
    {
        /// <summary>True when Engine.ClickGUI named this button's text before this pass.</summary>
        public static bool Button(Rect position, string text)
        {
            return Engine.guiClick == text;
        }

        public static void Label(Rect position, string text) { }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            // The value changes only by being clamped into the range, since no dragging happens
            // here, unlike Unity, which returns the value the user dragged to.
            return Mathf.Clamp(value, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
        }
    }

    public class GUIText : Behaviour
    {
    }

    /// <summary>Reads file:// addresses at once; any other address answers an error, as there is no network.</summary>
    public class WWW
    {
        public readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (!url.StartsWith("file://")) throw new IOException("no network here");
                bytes = File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text
        {
            get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("warning: ", message); }

        public static void LogError(object message)
        {
            Engine.errors.Add(message + "");
            Write("error: ", message);
        }

        /// <summary>An exception thrown again from the same place, as a message does every frame, is logged once.</summary>
        public static void LogException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            // Unity logs each call to LogException; this stub drops a call whose type, message and
            // stack match the last exception.
            if (text == lastException) return;
            lastException = text;
            Engine.errors.Add(e.GetType().Name + ": " + e.Message);
            Write("exception: ", e.GetType().Name + ": " + e.Message + "\n" + (e.StackTrace ?? "").Split('\n')[0]);
        }

        static string lastException;

        static void Write(string kind, object message)
        {
            if (!Engine.quiet) Console.Error.WriteLine("[log] " + kind + message);
        }
    }
}
