// Stand-in for the Unity engine (not the engine): time, input, cursor, settings, log, and the parts
// that only record what they are told (animation, sound, particles), so that the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public enum KeyCode
    {
        None, Space, Escape, Alpha1, Alpha2, Alpha3, A, D, E, R, S, W, LeftControl, Mouse0
    }

    // What the host holds in this frame, against the frame before.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        internal static void Feed(KeyCode[] keys, float x, float y)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            mouseX = x;
            mouseY = y;
        }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// Only "Jump", read from Space, is known here, and any other button name gives false, just
        /// as GetAxis gives 0 for an unknown axis. Unity throws for names its Input Manager does
        /// not define.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0f
        };

        /// <summary>
        /// Keys give -1, 0 or 1 at once, while Unity's GetAxis moves keyboard axes toward these
        /// values over several frames.
        /// </summary>
        static float Axis(KeyCode positive, KeyCode negative) => (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static bool HasKey(string key) => floats.ContainsKey(key);
        public static float GetFloat(string key, float defaultValue = 0f) => floats.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public int oneShots;

        public void PlayOneShot(AudioClip clip) => oneShots++;
    }

    public class ParticleSystem : Component
    {
        public int plays;

        public void Play() => plays++;
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Gradient
    {
    }
}
