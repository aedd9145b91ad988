using UnityEngine;

/// <summary>
/// Sets the pixel size of the NGUI atlases for the menu or for the help tips.
/// </summary>
public class SetAtlasPixelSize : MonoBehaviour
{
    public static SetAtlasPixelSize m_pInstance = null;

    public UIAtlas[] m_Atlases;
    public float m_fMenuPixelSize = 1.0f;
    public float m_fHelpPixelSize = 1.0f;

    void Awake()
    {
        m_pInstance = this;
    }

    public void InitPixelAndPrefabSize()
    {
        SetPixelSize(m_fMenuPixelSize);
    }

    public void InitHelpTipsPixelSize()
    {
        SetPixelSize(m_fHelpPixelSize);
    }

    private void SetPixelSize(float kSize)
    {
        for (int i = 0; i < m_Atlases.Length; ++i)
        {
            m_Atlases[i].pixelSize = kSize;
        }
    }
}
