// Stand-in for Unity's engine statics (Time, Input, Cursor, Debug, Random, Mathf) and scene loading.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        /// <summary>
        /// For a negative t the % here keeps its sign, so PingPong(-1, 2) gives -1; Unity first
        /// wraps t into the range 0 to twice the length and gives 1.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => EngineHost.Pressed.Contains(key);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => Generator.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)Generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float PingPong(float t, float length)
        {
            var m = t % (length * 2);
            return length - Math.Abs(m - length);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object of the current scene and builds the named one; called in a frame, it loads at its end.</summary>
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}
