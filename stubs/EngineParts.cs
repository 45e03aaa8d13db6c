// Stand-in for the rest of the Unity engine that the scripts touch: physics bodies and colliders
// (values only; the one surface a ray hits is flat ground at y = 0), sound, animation and camera
// components, art assets as named blanks, Time, Input, PlayerPrefs, Debug, Application, Gizmos and
// coroutine waits. What a person would hear or see off the screen is printed, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool isKinematic;
        public Vector3 velocity, angularVelocity;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.1f, brakeTorque;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var dir = direction * (1 / direction.magnitude);
            if (origin.y < 0 || dir.y >= 0 || origin.y / -dir.y > maxDistance) return false;
            hit.point = origin + dir * (origin.y / -dir.y);
            return true;
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound " + name + ": " + clip?.name + ", volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Component
    {
        public void SetBool(string name, bool value) => Console.WriteLine("animator " + this.name + ": " + name + " " + value);
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.All)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Only these ten keys exist in this stub, so key with any other name fails to parse and prints
    /// unknown command. Unity's KeyCode has far more members.
    /// </summary>
    public enum KeyCode { O, L, K, J, Y, M, U, T, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    // Kept in memory, read from a file beside the program when it starts and written back by Save.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, float> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        /// <summary>
        /// Ints share the float store here and GetInt truncates, so SetFloat 2.7 followed by GetInt
        /// gives 2, and ints above 16777216 lose precision. Unity keeps ints and floats as separate
        /// types and has default-value overloads.
        /// </summary>
        public static int GetInt(string key) => (int)GetFloat(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) => Console.WriteLine("gizmo " + name + " at " + center);
    }
}
