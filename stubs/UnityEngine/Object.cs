// Stand-in for the Unity engine's scene objects: Object, Component, Behaviour, MonoBehaviour,
// GameObject and Transform. Plain C#; PlayerLoop plays the part of the Unity player.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plain classes stand in for Unity's scene objects: each GameObject keeps its components in a
    /// list and joins PlayerLoop's object list, where PlayerLoop later finds the behaviours to wake
    /// and run.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// A component keeps its own name here, while Unity's Component.name is the name of its
        /// game object.
        /// </summary>
        public string name { get; set; }

        public static void DontDestroyOnLoad(Object kTarget)
        {
            GameObject kObject = kTarget as GameObject;
            if (kObject == null)
                kObject = ((Component)kTarget).gameObject;
            kObject.m_bKeptOnLoad = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwake;
        internal bool m_bStarted;

        public void Invoke(string kMethod, float kDelay)
        {
            PlayerLoop.AddInvoke(this, kMethod, kDelay, -1f);
        }

        public void InvokeRepeating(string kMethod, float kDelay, float kRate)
        {
            PlayerLoop.AddInvoke(this, kMethod, kDelay, kRate);
        }

        public void CancelInvoke(string kMethod)
        {
            PlayerLoop.CancelInvoke(this, kMethod);
        }

        public void StartCoroutine(IEnumerator kRoutine)
        {
            PlayerLoop.StartCoroutine(this, kRoutine);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_bActive = true;
        internal bool m_bKeptOnLoad;
        internal bool m_bRemoved;

        public GameObject(string kName)
        {
            name = kName;
            transform = AddComponent<Transform>();
            PlayerLoop.s_Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return m_bActive; } }

        /// <summary>
        /// Behaviours that are already awake get OnEnable or OnDisable; the others wake at the
        /// next frame.
        /// </summary>
        public void SetActive(bool kValue)
        {
            if (m_bActive == kValue)
                return;
            m_bActive = kValue;
            foreach (Component kComponent in m_Components.ToArray())
            {
                MonoBehaviour kBehaviour = kComponent as MonoBehaviour;
                if (kBehaviour != null && kBehaviour.m_bAwake)
                    PlayerLoop.Call(kBehaviour, kValue ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// A behaviour added here gets no Awake until the next PlayerLoop.Step, while Unity wakes
        /// it at once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T kComponent = new T();
            kComponent.gameObject = this;
            m_Components.Add(kComponent);
            return kComponent;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component kComponent in m_Components)
            {
                if (kComponent is T)
                    return kComponent as T;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> kFound = new List<T>();
            foreach (Component kComponent in m_Components)
            {
                if (kComponent is T)
                    kFound.Add(kComponent as T);
            }
            return kFound.ToArray();
        }

        public void SendMessage(string kMethod)
        {
            Send(kMethod, new object[0], SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string kMethod, object kValue)
        {
            Send(kMethod, new object[] { kValue }, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string kMethod, SendMessageOptions kOptions)
        {
            Send(kMethod, new object[0], kOptions);
        }

        /// <summary>
        /// Inactive objects still get the message here, while Unity sends none to them.
        /// </summary>
        void Send(string kMethod, object[] kArgs, SendMessageOptions kOptions)
        {
            bool bReceived = false;
            foreach (Component kComponent in m_Components.ToArray())
            {
                MonoBehaviour kBehaviour = kComponent as MonoBehaviour;
                if (kBehaviour != null && PlayerLoop.Call(kBehaviour, kMethod, kArgs))
                    bReceived = true;
            }
            if (!bReceived && kOptions == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + kMethod + " has no receiver!");
        }
    }

    /// <summary>
    /// Position is the parent's position plus localPosition; there is no rotation or scale in it.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }
}
