// Stand-ins for Unity's static player services (Unity engine, not available here): Time,
// Application (levels are placeholder scenes), Input (fed by the host), Debug (the console),
// PlayerPrefs (a file in persistentDataPath), Screen and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get { return 0.02f; } }

        internal static void Advance()
        {
            deltaTime = EngineLoop.FrameStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += EngineLoop.FrameStep;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0;
            time = 0;
            realtimeSinceStartup = 0;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool isQuitting { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "persistent") : path;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the placeholder scene.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject root in EngineLoop.roots.ToArray())
            {
                if (!root.dontDestroyOnLoad)
                {
                    root.DestroyTree();
                }
            }
            GameObject scene = Resources.Load("scenes/" + name) as GameObject;
            if (scene != null)
            {
                foreach (Transform child in scene.transform.children.ToArray())
                {
                    GameObject copy = (GameObject)Object.Instantiate(child.gameObject);
                    copy.name = child.name;
                }
            }
        }

        public static void Quit()
        {
            isQuitting = true;
        }

        internal static void Reset()
        {
            isQuitting = false;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return EngineLoop.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in prefs)
            {
                lines.Add(kv.Key + "\t" + kv.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) && int.TryParse(value, out int parsed) ? parsed : defaultValue;
        }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] kv = line.Split('\t');
                    prefs[kv[0]] = kv.Length > 1 ? kv[1] : string.Empty;
                }
            }
            return prefs;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public struct LayerMask
    {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "UserGuide" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }
}
