// Stand-in for the NGUI widgets the scripts use: plain widgets on scene objects; TweenPosition
// also moves its object.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public int height;
}

public class UI2DSprite : MonoBehaviour
{
    public Shader shader;
}

public class UIAtlas : MonoBehaviour
{
    public float pixelSize = 1f;
}

public class UIScrollView : MonoBehaviour
{
}

public class UIPlayTween : MonoBehaviour
{
}

/// <summary>
/// Moves its object's localPosition from zero to "to" over duration seconds; Toggle plays it
/// the other way. A duration of 0 gets there at once.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 to;
    public float duration = 1f;

    float m_fFactor;
    float m_fDirection = -1f;
    bool m_bPlaying;

    public void Toggle()
    {
        Play(m_fDirection < 0f);
    }

    public void Play(bool kForward)
    {
        m_fDirection = kForward ? 1f : -1f;
        m_bPlaying = true;
        Update();
    }

    void Update()
    {
        if (!m_bPlaying)
            return;
        m_fFactor += duration > 0f ? m_fDirection * Time.deltaTime / duration : m_fDirection;
        if (m_fFactor <= 0f || m_fFactor >= 1f)
        {
            m_fFactor = m_fFactor <= 0f ? 0f : 1f;
            m_bPlaying = false;
        }
        transform.localPosition = to * m_fFactor;
    }
}
