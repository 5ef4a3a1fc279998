// A stand-in for the Unity engine, not the engine: input, time, sound, resources, scenes and UI, with
// only the members that the game's scripts call. Nothing is drawn and no sound is heard.
using System;

namespace UnityEngine
{
    public enum KeyCode { M, X }

    /// <summary>Answers from the keys that the host holds in this frame and held in the one before.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.heldBefore.Contains(key);
    }

    /// <summary>Each step is one fixed frame of 0.02 seconds, scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>A blank placeholder: a name and a length, no samples.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays nothing aloud: it only knows whether its clip is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        float? playedAt;

        public bool isPlaying => playedAt != null && (loop || Time.time < playedAt + clip.length);

        public void Play() => playedAt = Time.time;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads nothing: the host reads what was asked for in Engine.loadedScene.</summary>
    public static class SceneManager
    {
        internal static int activeBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeBuildIndex };
        public static void LoadScene(int sceneBuildIndex) => Engine.loadedScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => Engine.loadedScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class RawImage : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}
