using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part for the game's scripts. It builds the Main scene, runs
/// frames of 1/30 s and reads one command a line, then prints what changed on screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerLoop.SceneBuilder = Scenes.Build;
        Scenes.BuildMain();
        Console.WriteLine("Main scene: " + PlayerLoop.Objects.Count + " objects");
        Dictionary<GameObject, string> kBefore = Snapshot();
        PlayerLoop.Run(0.6f);
        PrintChanges(kBefore, Application.loadedLevelName);

        string kLine;
        while (!PlayerLoop.HasQuit && (kLine = Console.ReadLine()) != null)
        {
            kLine = kLine.Trim();
            if (kLine.Length == 0 || kLine.StartsWith("#"))
                continue;
            Console.WriteLine("> " + kLine);
            kBefore = Snapshot();
            string kLevel = Application.loadedLevelName;
            Execute(kLine);
            PlayerLoop.Step();
            PrintChanges(kBefore, kLevel);
        }
    }

    static void Execute(string kLine)
    {
        string[] kWords = kLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (kWords[0])
        {
            case "wait":
                PlayerLoop.Run(float.Parse(kWords[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(kWords[1]));
                return;
            case "mouse":
                PlayerLoop.PressMouseButton(int.Parse(kWords[1]));
                return;
            case "gui":
                PlayerLoop.PressGuiButton(kLine.Substring(3).Trim());
                return;
        }
        string[] kArgs = kWords.Length > 2 ? kWords[2..] : new string[0];
        if (kWords.Length < 2)
        {
            Console.WriteLine("unknown command: " + kLine);
            return;
        }
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            if (pObject.name != kWords[0])
                continue;
            foreach (MonoBehaviour pScript in pObject.GetComponents<MonoBehaviour>())
            {
                if (TryCall(pScript.GetType(), pScript, kWords[1], kArgs))
                    return;
            }
            Console.WriteLine("no method " + kWords[1] + " on " + kWords[0]);
            return;
        }
        foreach (Type kType in typeof(MainGameUIController).Assembly.GetTypes())
        {
            if (kType.Name == kWords[0])
            {
                if (!TryCall(kType, null, kWords[1], kArgs))
                    Console.WriteLine("no method " + kWords[1] + " on " + kWords[0]);
                return;
            }
        }
        Console.WriteLine("no object or class named " + kWords[0]);
    }

    /// <summary>Calls the method as a tapped button would, the arguments converted to its parameter types.</summary>
    static bool TryCall(Type kType, object kTarget, string kMethod, string[] kArgs)
    {
        BindingFlags kFlags = BindingFlags.Public | BindingFlags.NonPublic | (kTarget == null ? BindingFlags.Static : BindingFlags.Instance);
        for (; kType != null && kType != typeof(MonoBehaviour); kType = kType.BaseType)
        {
            foreach (MethodInfo kInfo in kType.GetMethods(kFlags | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] kParams = kInfo.GetParameters();
                if (kInfo.Name != kMethod || kParams.Length != kArgs.Length)
                    continue;
                try
                {
                    object[] kValues = new object[kArgs.Length];
                    for (int i = 0; i < kArgs.Length; ++i)
                    {
                        Type kParam = kParams[i].ParameterType;
                        kValues[i] = kParam.IsEnum ? Enum.Parse(kParam, kArgs[i]) : Convert.ChangeType(kArgs[i], kParam, CultureInfo.InvariantCulture);
                    }
                    kInfo.Invoke(kTarget, kValues);
                }
                catch (TargetInvocationException kError)
                {
                    Console.WriteLine("error: " + kError.InnerException);
                }
                catch (Exception kError) when (kError is FormatException || kError is ArgumentException || kError is InvalidCastException)
                {
                    Console.WriteLine("bad arguments for " + kMethod + ": " + kError.Message);
                }
                return true;
            }
        }
        return false;
    }

    static Dictionary<GameObject, string> Snapshot()
    {
        Dictionary<GameObject, string> kState = new Dictionary<GameObject, string>();
        foreach (GameObject pObject in PlayerLoop.Objects)
            kState[pObject] = Snapshot(pObject);
        return kState;
    }

    static void PrintChanges(Dictionary<GameObject, string> kBefore, string kLevel)
    {
        if (Application.loadedLevelName != kLevel)
            Console.WriteLine("  scene " + Application.loadedLevelName + " loaded: " + PlayerLoop.Objects.Count + " objects");
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            string kOld;
            if (!kBefore.TryGetValue(pObject, out kOld))
                continue;
            string kNew = Snapshot(pObject);
            if (kOld[0] != kNew[0])
                Console.WriteLine((kNew[0] == '+' ? "  shown  " : "  hidden ") + pObject.name);
            if (kOld.Substring(1) != kNew.Substring(1))
                Console.WriteLine("  label  " + pObject.name + " = \"" + kNew.Substring(1).Replace("\n", "\\n") + "\"");
        }
    }

    static string Snapshot(GameObject kObject)
    {
        UILabel pLabel = kObject.GetComponent<UILabel>();
        return (kObject.activeSelf ? "+" : "-") + (pLabel == null ? "" : pLabel.text);
    }
}
