// Stand-in for the Unity engine's runtime (not the engine): the frame loop, time, input, sound, the
// application and saved preferences, as plain as the game's scripts need them.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The engine's part: one call runs one frame.
    public static class Engine
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<IEnumerator> Coroutines = new List<IEnumerator>();

        public static void RunFrame(float length)
        {
            Time.deltaTime = length * Time.timeScale;
            Input.BeginFrame();
            MonoBehaviour[] starting = Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started).ToArray();
            foreach (MonoBehaviour script in starting)
            {
                script.started = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in starting)
            {
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, "Update");
                }
            }
            foreach (IEnumerator routine in Coroutines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    Coroutines.Remove(routine);
                }
            }
            SceneManager.Step();
        }

        // The engine calls a script's message methods by name, private ones too.
        static void Send(MonoBehaviour script, string message)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            script.GetType().GetMethod(message, flags, null, System.Type.EmptyTypes, null)?.Invoke(script, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static KeyCode? pressed;
        static KeyCode? down;

        // Stand-in for a device key: the key is down in the next frame alone.
        public static void PressKey(KeyCode key) { pressed = key; }

        public static bool GetKeyDown(KeyCode key) { return down == key; }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = null;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device: a source keeps its settings and plays nothing.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        public static event System.Action quitting;

        // There is no browser: the address is printed.
        public static void OpenURL(string url) { System.Console.WriteLine("Opening " + url); }

        public static void Quit() { quitting?.Invoke(); }
    }

    // Values live in memory, are read at first use from a text file in the working folder, and Save writes them there.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            string[] pair = line.Split('\t');
                            values[pair[0]] = pair[1];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void DeleteAll() { values = new Dictionary<string, string>(); }

        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
