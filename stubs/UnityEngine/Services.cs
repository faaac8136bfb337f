// Stand-in for the Unity engine's services (UnityEngine): time, saved prefs, input, the device,
// logging, GUI labels and resources. Nothing here renders; what a player would see or hear is
// recorded in Engine.events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// deltaTime is returned unchanged, while Unity smooths this value over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A coroutine that yields one waits a frame at a time while keepWaiting holds.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => predicate();
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;

        public WaitForSecondsRealtime(float time) => end = Time.unscaledTime + time - 1e-5f;

        public override bool keepWaiting => Time.unscaledTime < end;
    }

    /// <summary>Ints and floats by key, 0 when missing, saved to the file the start names.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            // Every set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path))
                return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
        }
    }

    public enum KeyCode
    {
        None, Return, Space
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>Reads the keys and touches that the start gives Engine for the current frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => Engine.touches;
        public static Touch GetTouch(int index) => Engine.touches[index];
        public static Vector3 mousePosition => touchCount > 0 ? (Vector3)Engine.touches[0].position : Vector3.zero;
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            Engine.events.Add("url " + url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit() => Engine.quit = true;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in device";
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);

        public static void LogError(object message)
        {
            Engine.errors.Add(message.ToString());
            Console.WriteLine("error: " + message);
        }

        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
    }

    public static class GUI
    {
        public static int depth { get; set; }

        public static void Label(Rect position, string text) => Engine.labels.Add(text);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Once set by Play, this stays true until Stop is called, even with a null clip, while in
        /// Unity it turns false when the clip ends and a source without a clip doesn't play.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.events.Add("sound " + clip?.name);
        }

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.events.Add("sound " + clip.name + " at " + position);
    }

    /// <summary>Legacy animation: one clip at a time, playing for length seconds of scaled time.</summary>
    public class Animation : Behaviour
    {
        public float length = 0.5f;
        string clip;
        float end;

        public bool Play(string animation)
        {
            clip = animation;
            end = Time.time + length;
            Engine.events.Add("clip " + animation);
            // This always reports success, while Unity returns false when no clip of that name
            // exists.
            return true;
        }

        public bool IsPlaying(string name) => clip == name && Time.time < end - 1e-5f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>A device whose installed-package list is empty unless the start fills it.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> installedPackages = new List<string>();
        readonly object value;

        internal AndroidJavaObject(object value) => this.value = value;

        public T Call<T>(string method, params object[] args)
        {
            switch (method)
            {
                case "getInstalledPackages":
                    return (T)(object)new AndroidJavaObject(installedPackages.ToList());
                case "size":
                    return (T)(object)((List<string>)value).Count;
                case "get":
                    return (T)(object)new AndroidJavaObject(((List<string>)value)[(int)args[0]]);
                default:
                    // Any other method name, like any field name passed to GetStatic, returns this
                    // same object without calling into Java, unlike Unity, which calls the named
                    // Java method.
                    return (T)(object)this;
            }
        }

        public T GetStatic<T>(string field) => (T)(object)this;

        public T Get<T>(string field) => (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The scripts import this namespace and use nothing from it.</summary>
    internal static class Unused
    {
    }
}
