// Stand-in for Unity's value types, static services and assets (UnityEngine is not here): only what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector2(0, 0); } }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    // Holds its Euler angles in degrees, applied as Unity does: z, then x, then y.
    public struct Quaternion
    {
        /// <summary>
        /// Keeps the wrapped angles as given, while Unity stores the rotation itself and may read
        /// back an equivalent but different triple.
        /// </summary>
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 e) { return new Quaternion { eulerAngles = Wrap(e) }; }

        internal static Vector3 Wrap(Vector3 e) { return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

        internal static Vector3 Unrotate(Vector3 e, Vector3 v)
        {
            Turn(ref v.z, ref v.x, -e.y);
            Turn(ref v.y, ref v.z, -e.x);
            Turn(ref v.x, ref v.y, -e.z);
            return v;
        }

        // Turns the pair (a, b) by deg degrees: a' = a cos - b sin, b' = a sin + b cos.
        static void Turn(ref float a, ref float b, float deg)
        {
            var r = deg * Math.PI / 180;
            var na = (float)(a * Math.Cos(r) - b * Math.Sin(r));
            b = (float)(a * Math.Sin(r) + b * Math.Cos(r));
            a = na;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
        public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
    }

    public static class Mathf
    {
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float a, float b) { return a + (b - a) * (float)random.NextDouble(); }
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message + ""); }
        public static void LogError(object message) { Host.Print("ERROR: " + message); }
    }

    public static class Application
    {
        public static string identifier = "", persistentDataPath = "";
        /// <summary>
        /// Only logs the URL; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("Application.OpenURL: " + url); }
        /// <summary>
        /// Sets a flag and returns, instead of ending the application as Unity does.
        /// </summary>
        public static void Quit() { Host.Print("Application.Quit"); Host.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes in this stub, whereas Unity reports the real display;
        /// Camera.WorldToScreenPoint uses these values.
        /// </summary>
        public static int width = 800, height = 480, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { None, C, Escape, Home }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Host.key == key; }
    }

    // Kept as lines "key<TAB>value" in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedFrom != File())
                {
                    loadedFrom = File();
                    values = System.IO.File.Exists(loadedFrom)
                        ? System.IO.File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        static string File() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File(), Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        /// <summary>
        /// Writes the file on every set, while Unity keeps changes in memory until PlayerPrefs.Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : MonoBehaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return Host.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        // Pinhole projection: x and y in screen pixels from the bottom left, z the distance ahead.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = Quaternion.Unrotate(transform.eulerAngles, p - transform.position);
            var f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : MonoBehaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is played, and isPlaying stays true from the first Play on, whereas Unity
        /// clears it when the clip ends; PlayOneShot is empty too.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        Color[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
        /// <summary>
        /// Empty in this stub; Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
            return true;
        }

        // Reads the size from a PNG's header; the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is recognised here; Unity's LoadImage also reads JPG.
            if (data == null || data.Length < 24 || Encoding.ASCII.GetString(data, 1, 3) != "PNG") return false;
            return Resize(BigEndian(data, 16), BigEndian(data, 20));
        }

        static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

        internal Texture2D Copy() { var t = new Texture2D(width, height) { name = name }; t.SetPixels(pixels); return t; }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and only reports whether Host registered a tap inside position, whereas
        /// Unity draws the button and returns true when it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return Host.Tapped(position); }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Host.draws.Add(string.Format("draw {0} {1}x{2} at ({3}, {4}, {5}, {6})", image.name, image.width, image.height, position.x, position.y, position.width, position.height));
        }
    }

    public class WWW
    {
        public byte[] bytes;
        public string error;
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        // Fetched at once; a yield on it waits one frame.
        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) bytes = System.IO.File.ReadAllBytes(uri.LocalPath);
                else using (var client = new HttpClient()) bytes = client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    // Scores and achievement progress are kept for the session and logged; the UIs are logged.
    public static class Social
    {
        public static Dictionary<string, long> scores = new Dictionary<string, long>();
        public static Dictionary<string, double> progress = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Debug.Log("Social.ReportScore " + board + " " + score);
            // Reports success at once, whereas Unity calls back once the platform answers and can
            // pass false.
            callback(true);
        }

        public static void ReportProgress(string achievement, double value, Action<bool> callback)
        {
            progress[achievement] = value;
            Debug.Log("Social.ReportProgress " + achievement + " " + value);
            callback(true);
        }

        public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }
        public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
    }
}
