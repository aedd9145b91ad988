// Stand-in for the Unity engine's static services: Debug, Mathf, Random, Time, Input, Physics,
// GUI, Application and PlayerPrefs (ints and strings, kept in a key=value text file in the working directory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object kMessage)
        {
            Console.WriteLine(kMessage);
        }

        public static void LogWarning(object kMessage)
        {
            Console.WriteLine("Warning: " + kMessage);
        }

        public static void LogError(object kMessage)
        {
            Console.WriteLine("Error: " + kMessage);
        }
    }

    public static class Mathf
    {
        public static float Max(float kA, float kB) { return Math.Max(kA, kB); }

        public static int Max(int kA, int kB) { return Math.Max(kA, kB); }

        public static float Min(float kA, float kB) { return Math.Min(kA, kB); }

        public static int Min(int kA, int kB) { return Math.Min(kA, kB); }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static int seed
        {
            set { s_Random = new System.Random(value); }
        }

        public static float Range(float kMin, float kMax)
        {
            // NextDouble stays below 1, so for kMax above kMin the result is never kMax itself.
            // Unity's float Range, by contrast, includes its maximum.
            return kMin + (float)s_Random.NextDouble() * (kMax - kMin);
        }

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int kMin, int kMax)
        {
            return kMax <= kMin ? kMin : s_Random.Next(kMin, kMax);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode kKey)
        {
            return PlayerLoop.s_Pressed.Contains("key " + kKey);
        }

        public static bool GetMouseButtonDown(int kButton)
        {
            return PlayerLoop.s_Pressed.Contains("mouse " + kButton);
        }
    }

    public static class Physics
    {
        /// <summary>The colliders of active objects whose sphere touches this one.</summary>
        public static Collider[] OverlapSphere(Vector3 kCenter, float kRadius)
        {
            List<Collider> kFound = new List<Collider>();
            foreach (GameObject kObject in PlayerLoop.s_Objects)
            {
                if (!kObject.activeSelf)
                    continue;
                foreach (Collider kCollider in kObject.GetComponents<Collider>())
                {
                    Vector3 kOffset = kCollider.transform.position - kCenter;
                    double fDistance = Math.Sqrt(kOffset.x * kOffset.x + kOffset.y * kOffset.y + kOffset.z * kOffset.z);
                    if (fDistance <= kRadius + kCollider.radius)
                        kFound.Add(kCollider);
                }
            }
            return kFound.ToArray();
        }
    }

    public static class GUI
    {
        /// <summary>True in the frame after the host pressed the button with this label.</summary>
        public static bool Button(Rect kPosition, string kText)
        {
            // kPosition is ignored and nothing is drawn, unlike Unity, which draws the button in
            // that rectangle.
            return PlayerLoop.s_Pressed.Contains("gui " + kText);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "Main";

        /// <summary>The scene changes at the next frame.</summary>
        public static void LoadLevel(string kName)
        {
            PlayerLoop.s_PendingLevel = kName;
        }

        public static void OpenURL(string kUrl)
        {
            // Only prints the address, where Unity opens it in the browser.
            Console.WriteLine("OpenURL: " + kUrl);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour kBehaviour in PlayerLoop.Behaviours())
                PlayerLoop.Call(kBehaviour, "OnApplicationQuit");
            PlayerLoop.HasQuit = true;
        }
    }

    public static class PlayerPrefs
    {
        const string FILE_NAME = "playerprefs.txt";
        static Dictionary<string, string> s_Values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FILE_NAME))
                    {
                        foreach (string kLine in File.ReadAllLines(FILE_NAME))
                        {
                            int nSplit = kLine.IndexOf('=');
                            if (nSplit > 0)
                                s_Values[kLine.Substring(0, nSplit)] = kLine.Substring(nSplit + 1);
                        }
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string kKey, int kDefault = 0)
        {
            string kValue;
            return Values.TryGetValue(kKey, out kValue) ? int.Parse(kValue, CultureInfo.InvariantCulture) : kDefault;
        }

        public static void SetInt(string kKey, int kValue)
        {
            Values[kKey] = kValue.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string kKey, string kDefault = "")
        {
            string kValue;
            return Values.TryGetValue(kKey, out kValue) ? kValue : kDefault;
        }

        public static void SetString(string kKey, string kValue)
        {
            Values[kKey] = kValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            // Only this call writes the file. Unity also writes preferences when the application
            // quits, but Application.Quit in this stub does not save.
            List<string> kLines = new List<string>();
            foreach (KeyValuePair<string, string> kPair in Values)
                kLines.Add(kPair.Key + "=" + kPair.Value);
            File.WriteAllLines(FILE_NAME, kLines);
        }
    }
}
