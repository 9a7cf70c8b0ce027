// Stand-in for the Unity engine (UnityEngine): maths, time, input, camera, saved prefs, logging,
// sound, animation and 2D colliders. Not Unity: only what src/, host/ and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color magenta => new Color(1, 0, 1);
        public static Color cyan => new Color(0, 1, 1);
        public static Color yellow => new Color(1, 1, 0);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Always a fixed sixtieth of a second, while Unity reports the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    // The camera looks along +z from z -10; a screen point is the world point x, y.
    public class Camera
    {
        public static readonly Camera main = new Camera();
        public readonly Transform transform = new Transform { localPosition = new Vector3(0, 0, -10) };
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = new Vector3(p.x, p.y, -10), direction = new Vector3(0, 0, 1) };
    }

    // Kept in a text file, key=value a line: PLAYERPREFS names it, else playerprefs.txt here.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// A missing key throws KeyNotFoundException here, while Unity's GetInt returns 0 for it.
        /// </summary>
        public static int GetInt(string key) => int.Parse(Values[key]);
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log " + message);
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Always Android, while Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// Only prints the link, while Unity opens it in the browser or store.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("url " + url);

        public static void Quit()
        {
            // Only prints and sets the flag, while Unity closes the application.
            Console.WriteLine("quit");
            quit = true;
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;

        public void PlayOneShot(AudioClip c)
        {
            if (!mute)
            {
                Console.WriteLine("sound " + c.name);
            }
        }

        public void Play() => PlayOneShot(clip);
        /// <summary>
        /// Empty, so nothing stops, while Unity stops the clip that is playing.
        /// </summary>
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(40, 40);
    }
}
