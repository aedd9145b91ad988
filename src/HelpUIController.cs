/*
 * Swaps the main menu and logo for a help window and back, calling SetAtlasPixelSize to size for
 * help tips before help appears and to restore pixel and prefab sizes after it closes.
 */
using UnityEngine;

public class HelpUIController : MonoBehaviour {
    public GameObject m_WinMain;
    public GameObject m_Logo;
    public GameObject m_WinHelp;
    public GameObject m_ZombiesPanel;
    public GameObject m_TipsPanel;

    public void OnClick_CloseHelpWin()
    {
        m_WinHelp.SetActive(false);
        m_WinMain.SetActive(true);
        m_Logo.SetActive(true);
        SetAtlasPixelSize.m_pInstance.InitPixelAndPrefabSize();
    }

    public void OnClick_OpenHelpWin()
    {
        m_WinMain.SetActive(false);
        m_Logo.SetActive(false);
        SetAtlasPixelSize.m_pInstance.InitHelpTipsPixelSize();
        m_WinHelp.SetActive(true);
    }

    public void OnClick_OpenZombies_Help()
    {
        // Tab behaviour: clicking the tab that is already open does nothing; otherwise the other
        // panel is hidden first.
        if (m_ZombiesPanel.activeSelf)
        {
            return;
        }
        m_TipsPanel.SetActive(false);
        m_ZombiesPanel.SetActive(true);
    }

    public void OnClick_OpenTips_Help()
    {
        if (m_TipsPanel.activeSelf)
        {
            return;
        }
        m_ZombiesPanel.SetActive(false);
        m_TipsPanel.SetActive(true);
    }
}
