// Stand-in for the Unity engine's value types, assets and plain components: vectors, colours,
// rectangles, shaders, audio clips and sources, animators and colliders.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float kX, float kY)
        {
            x = kX;
            y = kY;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float kX, float kY, float kZ)
        {
            x = kX;
            y = kY;
            z = kZ;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public static Vector3 operator +(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.x + kB.x, kA.y + kB.y, kA.z + kB.z);
        }

        public static Vector3 operator -(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.x - kB.x, kA.y - kB.y, kA.z - kB.z);
        }

        public static Vector3 operator *(Vector3 kA, float kValue)
        {
            return new Vector3(kA.x * kValue, kA.y * kValue, kA.z * kValue);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float kR, float kG, float kB, float kA = 1f)
        {
            r = kR;
            g = kG;
            b = kB;
            a = kA;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public struct Rect
    {
        /// <summary>
        /// The constructor stores nothing, so position and size are lost. Unity's Rect keeps x, y,
        /// width and height.
        /// </summary>
        public Rect(float kX, float kY, float kWidth, float kHeight)
        {
        }
    }

    public class Shader : Object
    {
        public Shader(string kName)
        {
            name = kName;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length;

        public AudioClip(string kName, float kLength)
        {
            name = kName;
            length = kLength;
        }
    }

    /// <summary>
    /// Volume is clamped to 0..1; a source that does not loop stops once its clip has played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float m_fVolume = 1f;
        float m_fPlayedTime;

        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>How many times Play was called: the host reads a restart from it.</summary>
        public int m_nPlays { get; private set; }

        public float volume
        {
            get { return m_fVolume; }
            set { m_fVolume = Math.Clamp(value, 0f, 1f); }
        }

        public void Play()
        {
            m_fPlayedTime = 0f;
            isPlaying = clip != null;
            ++m_nPlays;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal void Advance(float kSeconds)
        {
            m_fPlayedTime += kSeconds;
            if (isPlaying && !loop && m_fPlayedTime >= clip.length)
                isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> m_Bools = new System.Collections.Generic.Dictionary<string, bool>();

        public float speed = 1f;

        /// <summary>The flags set so far, for the host to read.</summary>
        public System.Collections.Generic.IEnumerable<string> m_BoolNames { get { return m_Bools.Keys; } }

        /// <summary>
        /// Any name is stored, unlike Unity, where the name must be a parameter of the animator's
        /// controller.
        /// </summary>
        public void SetBool(string kName, bool kValue)
        {
            m_Bools[kName] = kValue;
        }

        public bool GetBool(string kName)
        {
            bool bValue;
            return m_Bools.TryGetValue(kName, out bValue) && bValue;
        }
    }

    /// <summary>A sphere of this radius around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float kSeconds)
        {
            m_fSeconds = kSeconds;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
