using UnityEngine;

/// <summary>
/// The Game scene's controller: its notice count hooks and the start of its music and sound.
/// </summary>
public class GameUIController : MonoBehaviour
{
    public delegate int Delegate_GetNoticeCount();

    // Set by UpgradeUIController and ShopUIController in the Game scene
    public static Delegate_GetNoticeCount delegate_canUpgrade;
    public static Delegate_GetNoticeCount delegate_GetShopRedNoticCount;

    void Start()
    {
        VolumeController.m_pInstance.InitScript();
    }
}
