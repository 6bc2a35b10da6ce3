// Stand-in for the Unity engine, written for this project: vectors, time, input, random, log, scene loading.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Kept as Euler angles: the scripts only hand a rotation on.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;
        internal Quaternion(Vector3 euler) { this.euler = euler; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 per frame here, whereas Unity's deltaTime follows the real frame time.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only Return exists here, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode { Return }

    public static class Input
    {
        internal static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void LoadLevel(int index) =>
            LoadLevel(index >= 0 && index < Player.scenes.Length ? Player.scenes[index].name : index.ToString());

        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            if (Player.scenes.Any(s => s.name == name)) Player.next = name;
            else Debug.LogError("Scene '" + name + "' is not in the build list");
        }
    }
}
