// Stand-in for the Unity player's own part, which no public Unity member does: it runs frames
// (Awake and OnEnable, Start, Update, Invokes and coroutines, OnGUI, audio), presses keys, mouse
// and GUI buttons for the next frame, lists the scene's objects and builds scenes on LoadLevel.
// Only the host (the example and the tests) calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a frame loop over the objects the GameObject constructor lists. Each Step loads a
    /// pending level first, then wakes new behaviours, starts them, updates them, fires due Invokes
    /// and coroutines, and ends with OnGUI.
    /// </summary>
    public static class PlayerLoop
    {
        class Pending
        {
            public MonoBehaviour m_Owner;
            public string m_sMethod;
            public IEnumerator m_Routine;
            public float m_fDueTime;
            public float m_fRate;
            public int m_nDueFrame;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly HashSet<string> s_Pressed = new HashSet<string>();
        internal static string s_PendingLevel;
        static readonly HashSet<string> s_PressNext = new HashSet<string>();
        static readonly List<Pending> s_Pending = new List<Pending>();
        static float s_fTime;
        static int s_nFrame;

        /// <summary>Seconds a frame lasts before Time.timeScale.</summary>
        public static float FrameLength = 1f / 30f;

        /// <summary>Builds the named scene; LoadLevel runs it.</summary>
        public static Action<string> SceneBuilder;

        public static bool HasQuit { get; internal set; }

        /// <summary>The last exception a script threw inside a message, logged as Unity does.</summary>
        public static Exception LastError;

        public static IList<GameObject> Objects { get { return s_Objects.AsReadOnly(); } }

        public static void PressKey(KeyCode kKey) { s_PressNext.Add("key " + kKey); }

        public static void PressMouseButton(int kButton) { s_PressNext.Add("mouse " + kButton); }

        public static void PressGuiButton(string kLabel) { s_PressNext.Add("gui " + kLabel); }

        /// <summary>Empties the scene and sets the clock, input and level back to a new start.</summary>
        public static void Reset(string kLevel)
        {
            Unload(true);
            s_Pending.Clear();
            s_PressNext.Clear();
            s_Pressed.Clear();
            s_PendingLevel = null;
            s_fTime = 0f;
            HasQuit = false;
            LastError = null;
            Time.timeScale = 1f;
            Application.loadedLevelName = kLevel;
        }

        public static void Run(float kSeconds)
        {
            for (float fRun = 0f; fRun < kSeconds - 0.0001f; fRun += FrameLength)
                Step();
        }

        public static void Step()
        {
            if (s_PendingLevel != null)
                LoadPendingLevel();

            s_Pressed.Clear();
            s_Pressed.UnionWith(s_PressNext);
            s_PressNext.Clear();
            ++s_nFrame;
            Time.deltaTime = FrameLength * Time.timeScale;
            s_fTime += Time.deltaTime;

            foreach (MonoBehaviour kBehaviour in Behaviours())
            {
                if (kBehaviour.m_bAwake || !kBehaviour.gameObject.activeSelf)
                    continue;
                kBehaviour.m_bAwake = true;
                Call(kBehaviour, "Awake");
                Call(kBehaviour, "OnEnable");
            }
            foreach (MonoBehaviour kBehaviour in Behaviours())
            {
                if (kBehaviour.m_bAwake && !kBehaviour.m_bStarted && IsRunning(kBehaviour))
                {
                    kBehaviour.m_bStarted = true;
                    Call(kBehaviour, "Start");
                }
            }
            foreach (MonoBehaviour kBehaviour in Behaviours())
            {
                if (kBehaviour.m_bStarted && IsRunning(kBehaviour))
                    Call(kBehaviour, "Update");
            }
            RunPending();
            foreach (MonoBehaviour kBehaviour in Behaviours())
            {
                if (kBehaviour.m_bStarted && IsRunning(kBehaviour))
                    Call(kBehaviour, "OnGUI");
            }
            foreach (GameObject kObject in s_Objects.ToArray())
            {
                foreach (AudioSource kSource in kObject.GetComponents<AudioSource>())
                    kSource.Advance(FrameLength);
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> kFound = new List<MonoBehaviour>();
            foreach (GameObject kObject in s_Objects.ToArray())
                kFound.AddRange(kObject.GetComponents<MonoBehaviour>());
            return kFound;
        }

        static bool IsRunning(MonoBehaviour kBehaviour)
        {
            return kBehaviour.gameObject.activeSelf && !kBehaviour.gameObject.m_bRemoved;
        }

        static void LoadPendingLevel()
        {
            string kLevel = s_PendingLevel;
            s_PendingLevel = null;
            Unload(false);
            Application.loadedLevelName = kLevel;
            if (SceneBuilder != null)
                SceneBuilder(kLevel);
        }

        /// <summary>Each object removed gets OnDisable first; kept objects go only with kAll.</summary>
        static void Unload(bool kAll)
        {
            foreach (GameObject kObject in s_Objects.ToArray())
            {
                if (kObject.m_bKeptOnLoad && !kAll)
                    continue;
                // Removed behaviours get no OnDestroy here, unlike a Unity scene load.
                foreach (MonoBehaviour kBehaviour in kObject.GetComponents<MonoBehaviour>())
                {
                    if (kBehaviour.m_bAwake && IsRunning(kBehaviour))
                        Call(kBehaviour, "OnDisable");
                }
                kObject.m_bRemoved = true;
                s_Objects.Remove(kObject);
            }
            s_Pending.RemoveAll(kItem => kItem.m_Owner.gameObject.m_bRemoved);
        }

        internal static void AddInvoke(MonoBehaviour kOwner, string kMethod, float kDelay, float kRate)
        {
            s_Pending.Add(new Pending { m_Owner = kOwner, m_sMethod = kMethod, m_fDueTime = s_fTime + kDelay, m_fRate = kRate });
        }

        internal static void CancelInvoke(MonoBehaviour kOwner, string kMethod)
        {
            s_Pending.RemoveAll(kItem => kItem.m_Owner == kOwner && kItem.m_sMethod == kMethod);
        }

        /// <summary>Runs at once up to the first yield, as Unity does.</summary>
        internal static void StartCoroutine(MonoBehaviour kOwner, IEnumerator kRoutine)
        {
            Pending kItem = new Pending { m_Owner = kOwner, m_Routine = kRoutine };
            if (Resume(kItem))
                s_Pending.Add(kItem);
        }

        static bool Resume(Pending kItem)
        {
            if (!kItem.m_Routine.MoveNext())
                return false;
            // Any yielded value other than WaitForSeconds waits one frame here, while Unity waits
            // for a yielded coroutine to finish.
            WaitForSeconds kWait = kItem.m_Routine.Current as WaitForSeconds;
            kItem.m_nDueFrame = s_nFrame + 1;
            kItem.m_fDueTime = kWait == null ? 0f : s_fTime + kWait.m_fSeconds;
            return true;
        }

        static void RunPending()
        {
            foreach (Pending kItem in s_Pending.ToArray())
            {
                if (!s_Pending.Contains(kItem) || s_nFrame < kItem.m_nDueFrame || s_fTime < kItem.m_fDueTime - 0.0001f)
                    continue;
                // Coroutines resume here even when their object is inactive, while Unity stops
                // them when the object is deactivated.
                if (kItem.m_Routine != null)
                {
                    if (!Resume(kItem))
                        s_Pending.Remove(kItem);
                    continue;
                }
                if (kItem.m_fRate < 0f)
                    s_Pending.Remove(kItem);
                else
                    kItem.m_fDueTime += kItem.m_fRate;
                if (!Call(kItem.m_Owner, kItem.m_sMethod))
                    Debug.LogError("Trying to Invoke method: " + kItem.m_Owner.GetType().Name + "." + kItem.m_sMethod + " couldn't be called.");
            }
        }

        /// <summary>
        /// Calls the named method of the behaviour, public or not, with the arguments it takes;
        /// false when it has none of that name. An exception is logged and kept, as Unity does.
        /// </summary>
        public static bool Call(MonoBehaviour kBehaviour, string kMethod, params object[] kArgs)
        {
            for (Type kType = kBehaviour.GetType(); kType != typeof(MonoBehaviour); kType = kType.BaseType)
            {
                foreach (MethodInfo kInfo in kType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int nParams = kInfo.GetParameters().Length;
                    if (kInfo.Name != kMethod || nParams > kArgs.Length)
                        continue;
                    try
                    {
                        kInfo.Invoke(kBehaviour, nParams == kArgs.Length ? kArgs : new object[0]);
                    }
                    catch (TargetInvocationException kError)
                    {
                        LastError = kError.InnerException;
                        Debug.LogError(kError.InnerException);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
