// Stand-in for the game engine's platform, media and asset types (namespaces UnityEngine,
// UnityEngine.Analytics and UnityEngine.Video): the log, the application and screen, assets
// beside the program, and sound, animation, particles and video that keep their state in memory
// and step with the frame, with nothing rendered or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Log,
        Exception
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    /// <summary>
    /// Prints to standard output and raises Application.logMessageReceived.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(message == null ? "Null" : message.ToString(), "", LogType.Log);
        public static void LogError(object message) => Write(message?.ToString(), "", LogType.Error);
        public static void LogException(Exception exception) => Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);

        private static void Write(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message + (stackTrace == "" ? "" : "\n" + stackTrace));
            Application.Log(message, stackTrace, type);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static NetworkReachability? reachability;

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Raised by Quit: the host stops.
        /// </summary>
        public static event Action quitting;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// This machine's network state, unless the host has set one.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get => reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reachability = value;
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }
        internal static void Log(string message, string stackTrace, LogType type) => logMessageReceived?.Invoke(message, stackTrace, type);
    }

    public enum ScreenOrientation
    {
        Portrait,
        AutoRotation
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This machine's memory in megabytes; the host may set another.
        /// </summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class QualitySettings
    {
        private static int level = 1;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;

        public static void DecreaseLevel(bool applyExpensiveChanges = false)
        {
            if (level > 0) level--;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Seconds the clip plays.
        /// </summary>
        public float length = 1;
    }

    /// <summary>
    /// Assets beside the program: Resources/PATH.png is a sprite named PATH.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => typeof(T) == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? (T)(Object)new Sprite { name = path } : null;

        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>
    /// Reads a file:// address at once.
    /// </summary>
    public class WWW
    {
        public WWW(string url)
        {
            bytes = File.ReadAllBytes(new Uri(url).LocalPath);
        }

        public bool isDone => true;
        public byte[] bytes { get; }

        public void Dispose()
        {
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    /// <summary>
    /// Plays its clip in game time: a clip that does not loop stops after its length.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float level = 1, played, oneShotEnd = -1;
        private bool playing, paused;

        public AudioClip clip;
        public float pitch = 1;
        public bool loop;

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp01(value);
        }

        public bool isPlaying => playing && !paused || Time.time < oneShotEnd;

        public void Play()
        {
            playing = true;
            paused = false;
            played = 0;
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() => playing = paused = false;
        public void PlayOneShot(AudioClip clip) => oneShotEnd = Time.time + (clip ? clip.length : 0);

        internal override void Step(float deltaTime)
        {
            if (isPlaying && !loop && (played += deltaTime * pitch) >= (clip ? clip.length : 0)) playing = false;
        }
    }

    /// <summary>
    /// Keeps its parameters; a trigger is taken by the next step while the animator runs.
    /// </summary>
    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public float speed = 1;

        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = "trigger";

        internal override void Step(float deltaTime)
        {
            if (enabled && speed != 0) foreach (var key in parameters.Where(p => "trigger".Equals(p.Value)).Select(p => p.Key).ToList()) parameters.Remove(key);
        }
    }

    /// <summary>
    /// While playing it emits emissionRate particles a second; each dies after lifetime seconds.
    /// A paused system stands still.
    /// </summary>
    public class ParticleSystem : Component
    {
        private readonly List<float> ages = new List<float>();
        private float due;
        private bool paused;

        public float emissionRate = 10, lifetime = 1;

        public bool isPlaying { get; private set; }
        public int particleCount => ages.Count;

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            isPlaying = false;
            paused = true;
        }

        public void Emit(int count) => ages.AddRange(new float[count]);

        internal override void Step(float deltaTime)
        {
            if (paused) return;
            for (var i = ages.Count - 1; i >= 0; i--)
            {
                if ((ages[i] += deltaTime) >= lifetime) ages.RemoveAt(i);
            }
            for (due += isPlaying ? deltaTime * emissionRate : 0; due >= 1; due--) ages.Add(0);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Prints the event and its values.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) => Console.WriteLine("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }
}
