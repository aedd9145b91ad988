/*
 * Drives the game's scripts from standard input. Main builds the Main scene, runs an opening
 * stretch of frames, then reads commands until input ends or the game quits. Each command goes
 * through Execute, followed by one PlayerLoop.Step. Execute either sends input through PlayerLoop
 * or finds a named object or a listed host class and calls a method on it by reflection in
 * TryCall. Around each command, Snapshot records every object's visible state as printable lines
 * keyed by object and aspect. PrintChanges compares a fresh snapshot with that record and prints
 * only the lines whose text differs. s_Built is filled whenever a level is built, so objects that
 * appear during a command still have a state to compare against.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part for the game's scripts. It builds the Main scene, runs
/// frames of 1/30 s and reads one command a line, then prints what changed on screen and in sound.
/// </summary>
public static class Program
{
    /// <summary>The only static methods a command reaches: the host-side events.</summary>
    static readonly (Type, string)[] HOST_EVENTS = {
        (typeof(Application), "LoadLevel"), (typeof(ChartboostSDK.Chartboost), "close"), (typeof(TapjoyManager), "OfferWallAward") };

    /// <summary>A loaded scene's objects as built, before they woke: what its first frame changed is printed.</summary>
    static Dictionary<(GameObject, string), string> s_Built = new Dictionary<(GameObject, string), string>();

    public static void Main()
    {
        // The hook runs when a level load asks for a scene. It snapshots the new objects right
        // after building them, so PrintChanges can compare them instead of skipping them as
        // unknown keys.
        PlayerLoop.SceneBuilder = kLevel =>
        {
            Scenes.Build(kLevel);
            s_Built = Snapshot();
        };
        // The first scene is built directly, not through the hook, so s_Built stays empty and the
        // snapshot below covers every object.
        Scenes.BuildMain();
        Console.WriteLine("Main scene: " + PlayerLoop.Objects.Count + " objects");
        // This snapshot is taken before any frame runs, so whatever the scripts' first frames
        // change is printed as the opening output.
        Dictionary<(GameObject, string), string> kBefore = Snapshot();
        // The time scale that Start sets is printed even when it was already 1.
        kBefore.Remove((null, "time"));
        PlayerLoop.Run(0.6f);
        // The level name is read after Run, so the opening output never prints a "scene loaded"
        // line even if the name changed during the run.
        PrintChanges(kBefore, Application.loadedLevelName);

        string kLine;
        // HasQuit is checked before reading, so a command that quits the game ends the loop
        // without consuming another line.
        while (!PlayerLoop.HasQuit && (kLine = Console.ReadLine()) != null)
        {
            kLine = kLine.Trim();
            // Blank lines and lines starting with # are neither echoed nor stepped, so comment
            // lines in a script advance no frames.
            if (kLine.Length == 0 || kLine.StartsWith("#"))
                continue;
            Console.WriteLine("> " + kLine);
            // Both the snapshot and the level name are taken before Execute, so PrintChanges can
            // tell a scene load apart from ordinary changes.
            kBefore = Snapshot();
            string kLevel = Application.loadedLevelName;
            Execute(kLine);
            // Every command gets this extra frame, including "wait", so "wait 1" runs Run(1) and
            // then one more Step.
            PlayerLoop.Step();
            PrintChanges(kBefore, kLevel);
        }
    }

    /// <summary>
    /// The first word picks the action. "wait", "key", "mouse" and "gui" go to PlayerLoop.
    /// Otherwise the first word names an object or a host class, the second names a method, and the
    /// remaining words are its arguments. For example, "Name Method 1 x" calls Method with the
    /// strings "1" and "x".
    /// </summary>
    static void Execute(string kLine)
    {
        // RemoveEmptyEntries keeps repeated spaces from producing empty words. The line is trimmed
        // and non-empty, so kWords[0] always exists.
        string[] kWords = kLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (kWords[0])
        {
            case "wait":
                // Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
                PlayerLoop.Run(float.Parse(kWords[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                // The key must be spelled as a KeyCode member name, for example "Escape".
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(kWords[1]));
                return;
            case "mouse":
                PlayerLoop.PressMouseButton(int.Parse(kWords[1]));
                return;
            case "gui":
                // The button acts in OnGUI, after the scripts' Update: one more frame shows what they make of it.
                PlayerLoop.PressGuiButton(kLine.Substring(3).Trim());
                PlayerLoop.Step();
                return;
        }
        // kWords[2..] takes every word after the method name, and is empty when only an object and
        // a method are given.
        string[] kArgs = kWords.Length > 2 ? kWords[2..] : new string[0];
        if (kWords.Length < 2)
        {
            Console.WriteLine("unknown command: " + kLine);
            return;
        }
        // The first object with the name wins, and later objects with the same name are never
        // reached. A matched object that lacks the method ends the search without trying the host
        // classes.
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            if (pObject.name != kWords[0])
                continue;
            // Scripts are tried in the order GetComponents returns them, and the first one with a
            // matching method handles the call.
            foreach (MonoBehaviour pScript in pObject.GetComponents<MonoBehaviour>())
            {
                if (TryCall(pScript.GetType(), pScript, kWords[1], kArgs))
                    return;
            }
            Console.WriteLine("no method " + kWords[1] + " on " + kWords[0]);
            return;
        }
        // Host classes match on the short type name, and each accepts only the one method listed
        // beside it in HOST_EVENTS.
        foreach ((Type kType, string kMethod) in HOST_EVENTS)
        {
            if (kType.Name == kWords[0])
            {
                if (kMethod != kWords[1] || !TryCall(kType, null, kMethod, kArgs))
                    Console.WriteLine("no method " + kWords[1] + " on " + kWords[0]);
                return;
            }
        }
        Console.WriteLine("no object or class named " + kWords[0]);
    }

    /// <summary>Calls the method as a tapped button would, the arguments converted to its parameter types.</summary>
    static bool TryCall(Type kType, object kTarget, string kMethod, string[] kArgs)
    {
        // A null target means a static call, so only static methods are searched; otherwise only
        // instance methods are searched.
        BindingFlags kFlags = BindingFlags.Public | BindingFlags.NonPublic | (kTarget == null ? BindingFlags.Static : BindingFlags.Instance);
        // The search walks from the script's own type up through its bases and stops before
        // MonoBehaviour, so engine members cannot be called. For static host types it runs up to
        // object. DeclaredOnly keeps each level from listing inherited methods again.
        for (; kType != null && kType != typeof(MonoBehaviour); kType = kType.BaseType)
        {
            foreach (MethodInfo kInfo in kType.GetMethods(kFlags | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] kParams = kInfo.GetParameters();
                // Methods match on name and argument count only, so among overloads with the same
                // count, whichever reflection lists first is chosen.
                if (kInfo.Name != kMethod || kParams.Length != kArgs.Length)
                    continue;
                try
                {
                    object[] kValues = new object[kArgs.Length];
                    for (int i = 0; i < kArgs.Length; ++i)
                    {
                        Type kParam = kParams[i].ParameterType;
                        // Enum parameters take a member name, or a number as Enum.Parse accepts.
                        // Other types go through Convert.ChangeType, so "2" becomes int 2 and
                        // "true" becomes bool true.
                        kValues[i] = kParam.IsEnum ? Enum.Parse(kParam, kArgs[i]) : Convert.ChangeType(kArgs[i], kParam, CultureInfo.InvariantCulture);
                    }
                    kInfo.Invoke(kTarget, kValues);
                }
                catch (TargetInvocationException kError)
                {
                    // An exception thrown inside the called method is printed, not rethrown.
                    Console.WriteLine("error: " + kError.InnerException);
                }
                catch (Exception kError) when (kError is FormatException || kError is ArgumentException || kError is InvalidCastException)
                {
                    Console.WriteLine("bad arguments for " + kMethod + ": " + kError.Message);
                }
                // True is returned once a name and count match is found, even when the call
                // failed, so Execute does not also print "no method".
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// What shows on screen and in sound, each as the line to print when it changes: the time
    /// scale, then for each object its activity, label, looks, animator, sources and place.
    /// </summary>
    static Dictionary<(GameObject, string), string> Snapshot()
    {
        // Keys pair an object with an aspect name. The time scale uses a null object, which
        // PrintChanges treats as always comparable.
        Dictionary<(GameObject, string), string> kState = new Dictionary<(GameObject, string), string>();
        kState[(null, "time")] = "time   scale " + Number(Time.timeScale);
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            string kName = pObject.name;
            kState[(pObject, "active")] = (pObject.activeSelf ? "shown  " : "hidden ") + kName;
            UILabel pLabel = pObject.GetComponent<UILabel>();
            if (pLabel != null)
            {
                // Newlines are escaped so each label stays on one printed line.
                kState[(pObject, "label")] = "label  " + kName + " = \"" + pLabel.text.Replace("\n", "\\n") + "\"";
                // Each channel becomes two hex digits. For example, r=1, g=0.5, b=0 gives FF, 80
                // (127.5 rounds to 128) and 00, so the line shows "#FF8000".
                kState[(pObject, "colour")] = "look   " + kName + " colour #" + Hex(pLabel.color.r) + Hex(pLabel.color.g) + Hex(pLabel.color.b);
            }
            UISprite pSprite = pObject.GetComponent<UISprite>();
            if (pSprite != null)
            {
                kState[(pObject, "sprite")] = "look   " + kName + " sprite " + pSprite.spriteName;
                kState[(pObject, "height")] = "look   " + kName + " height " + pSprite.height;
            }
            UI2DSprite p2DSprite = pObject.GetComponent<UI2DSprite>();
            if (p2DSprite != null)
                kState[(pObject, "shader")] = "look   " + kName + " shader " + (p2DSprite.shader == null ? "none" : p2DSprite.shader.name);
            UIAtlas pAtlas = pObject.GetComponent<UIAtlas>();
            if (pAtlas != null)
                kState[(pObject, "atlas")] = "look   " + kName + " pixel size " + Number(pAtlas.pixelSize);
            Animator pAnimator = pObject.GetComponent<Animator>();
            if (pAnimator != null)
            {
                string kFlags = "";
                // One name=value pair is added for each bool the animator lists in m_BoolNames.
                foreach (string kFlag in pAnimator.m_BoolNames)
                    kFlags += " " + kFlag + "=" + pAnimator.GetBool(kFlag);
                kState[(pObject, "flags")] = "anim   " + kName + kFlags;
                kState[(pObject, "speed")] = "anim   " + kName + " speed " + Number(pAnimator.speed);
            }
            AudioSource[] pSources = pObject.GetComponents<AudioSource>();
            // Sources are keyed by index, such as "sound0" and "volume1", so several sources on
            // one object keep separate entries.
            for (int i = 0; i < pSources.Length; ++i)
            {
                string kClip = pSources[i].clip == null ? "nothing" : pSources[i].clip.name;
                // The play count after the tab tells a restart of the same clip; it is not printed.
                kState[(pObject, "sound" + i)] = "sound  " + kName + (pSources[i].isPlaying ? " plays " : " stops ") + kClip + "\t" + pSources[i].m_nPlays;
                kState[(pObject, "volume" + i)] = "sound  " + kName + " volume " + Number(pSources[i].volume);
            }
            kState[(pObject, "position")] = "moved  " + kName + " " + Vector(pObject.transform.position);
            kState[(pObject, "scale")] = "scaled " + kName + " " + Vector(pObject.transform.localScale);
        }
        return kState;
    }

    static void PrintChanges(Dictionary<(GameObject, string), string> kBefore, string kLevel)
    {
        if (Application.loadedLevelName != kLevel)
            Console.WriteLine("  scene " + Application.loadedLevelName + " loaded: " + PlayerLoop.Objects.Count + " objects");
        // Identical lines print once. Two sources in the same state on one object produce the same
        // text, because the index is not in the line.
        HashSet<string> kPrinted = new HashSet<string>();
        // Only keys in the new snapshot are checked, so objects that disappeared produce no
        // output.
        foreach (KeyValuePair<(GameObject, string), string> kPair in Snapshot())
        {
            string kOld;
            // The old value comes from the pre-command snapshot, or else from the built snapshot.
            // An object key found in neither is skipped. The time key is always compared, even
            // when it has no old value.
            if (!kBefore.TryGetValue(kPair.Key, out kOld) && !s_Built.TryGetValue(kPair.Key, out kOld) && kPair.Key.Item1 != null)
                continue;
            // The comparison includes the play count after the tab, so a restart of the same clip
            // prints its "plays" line again.
            if (kOld == kPair.Value)
                continue;
            string kLine = kPair.Value.Split('\t')[0];
            if (kPrinted.Add(kLine))
                Console.WriteLine("  " + kLine);
        }
        // The built snapshot is used for one comparison only, so objects from a later load are
        // never compared against it.
        s_Built.Clear();
    }

    static string Number(float kValue)
    {
        // The value is rounded to two decimals with trailing zeros dropped: 1 gives "1", 0.5 gives
        // "0.5", and 0.333 gives "0.33".
        return kValue.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Vector(Vector3 kValue)
    {
        return "(" + Number(kValue.x) + ", " + Number(kValue.y) + ", " + Number(kValue.z) + ")";
    }

    static string Hex(float kValue)
    {
        // The value is scaled to 0..255 and rounded, so 1 gives "FF" and 0.2 gives 51, which is
        // "33".
        return ((int)Math.Round(kValue * 255f)).ToString("X2");
    }
}
