// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen, SystemInfo, Random and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float now;
        static float delta;

        public static float time { get { return now; } }

        public static float deltaTime { get { return delta > 0f ? delta : Engine.FrameStep; } }

        internal static void Advance(float step)
        {
            delta = step;
            now += step;
        }

        internal static void Reset()
        {
            now = 0f;
            delta = 0f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public TouchPhase phase { get; }
    }

    // No touch screen here; keys come from the host (Engine.KeyUp).
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> queuedUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upThisFrame = new HashSet<KeyCode>();

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key) { return downThisFrame.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return upThisFrame.Contains(key); }

        internal static void QueueKeyDown(KeyCode key)
        {
            held.Add(key);
            queuedDown.Add(key);
        }

        // A release without a press before it is a tap: down and up in the same frame.
        internal static void QueueKeyUp(KeyCode key)
        {
            if (!held.Remove(key)) queuedDown.Add(key);
            queuedUp.Add(key);
        }

        internal static void BeginFrame()
        {
            downThisFrame.Clear();
            downThisFrame.UnionWith(queuedDown);
            queuedDown.Clear();
            upThisFrame.Clear();
            upThisFrame.UnionWith(queuedUp);
            queuedUp.Clear();
        }

        internal static void EndFrame()
        {
            downThisFrame.Clear();
            upThisFrame.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            queuedDown.Clear();
            queuedUp.Clear();
            EndFrame();
        }
    }

    public static class Debug
    {
        static readonly object gate = new object();

        public static void Log(object message) { Write(Text(message)); }

        public static void LogError(object message) { Write("Error: " + Text(message)); }

        // A script exception, as Unity's console shows it: type, message and where it was thrown (the first stack
        // line in the game's code, else the first line), on one line.
        public static void LogException(Exception e)
        {
            string first = null, script = null;
            if (e.StackTrace != null)
            {
                foreach (var raw in e.StackTrace.Split('\n'))
                {
                    string line = raw.Trim();
                    if (line.Length == 0) continue;
                    if (first == null) first = line;
                    if (!line.StartsWith("at UnityEngine.") && !line.StartsWith("at System.")) { script = line; break; }
                }
            }
            string where = script ?? first;
            Write("Exception: " + e.GetType().FullName + ": " + e.Message + (where == null ? "" : " " + where));
        }

        static string Text(object message)
        {
            if (message == null) return "Null";
            return message.ToString();
        }

        static void Write(string line)
        {
            line = line.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            lock (gate) Console.Out.WriteLine(line);
        }
    }

    public enum UserAuthorization
    {
        WebCam = 1,
    }

    public static class Application
    {
        // Folders under the working folder stand for the app's folders on the phone.
        public static string dataPath { get { return Folder("data"); } }

        public static string persistentDataPath { get { return Folder("persistent"); } }

        static string Folder(string name)
        {
            string p = Path.Combine(Directory.GetCurrentDirectory(), name);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }

        /// <summary>
        /// This stub only prints the address, unlike Unity, which opens it in the device's browser
        /// or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        /// <summary>
        /// Unity's Quit shuts the player down; this stub only prints a line and sets
        /// Engine.QuitRequested.
        /// </summary>
        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// This stub always gives true, unlike Unity, which reports whether the user has granted
        /// the mode; the request below likewise asks nobody.
        /// </summary>
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation(); }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub gives a fixed 1080 by 1920, unlike Unity, which reports the current screen
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        static string id;

        // A fixed id of this machine: its machine-id, else a hash of its name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                try
                {
                    if (File.Exists("/etc/machine-id")) id = File.ReadAllText("/etc/machine-id").Trim();
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                if (string.IsNullOrEmpty(id))
                {
                    var hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // Max is excluded, as in Unity.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return rng.Next(min, max);
        }
    }
}
