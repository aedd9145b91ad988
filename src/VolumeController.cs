/*
 * Holds the single volume switch for the sound controllers and survives scene loads. InitScript
 * turns music and sound on, copies the saved preference into m_bCanChangeVolume, and only then
 * initialises the current scene's controllers, so they read the flag already set.
 * OnClick_SwitchVolume flips the flag, saves it and applies the new volume to the same
 * controllers.
 */
using UnityEngine;
public class VolumeController : MonoBehaviour 
{
	public static VolumeController m_pInstance = null;
    public delegate void Delegate_RefresSwitchState();
    /// <summary>
    /// Static, so listeners in any scene can subscribe to refresh their switch display after each
    /// toggle.
    /// </summary>
    public static Delegate_RefresSwitchState delegate_RefreshSwitchState;

	// Use this for initialization
	void Awake () 
    {
        m_pInstance = this;
        DontDestroyOnLoad(this);
	}

    public void InitScript()
    {
        bool bVolumeOn_Preference = ProfileManager.GetInstance().GetBoolProfile(ProfileManager.m_sSaveFile + "Music");

        GameRunningData.m_pInstance.m_bMusicOn = true;
        GameRunningData.m_pInstance.m_bSoundOn = true;
        GameRunningData.m_pInstance.m_bCanChangeVolume = bVolumeOn_Preference;

        // Only the Main and Game scenes are initialised; any other scene initialises no
        // controller.
        if (Application.loadedLevelName == "Main")
        {
            MusicController.m_pInstance.InitScript();
            MainSceneSoundController.m_pInstance.InitScript();
        }
        else if (Application.loadedLevelName == "Game")
        {
            MusicController.m_pInstance.InitScript();
            SoundController.m_pInstance.InitScript();
            PersistSoundController.m_pInstance.InitScript();
        }
    }

    public void OnClick_SwitchVolume()
    {
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            GameRunningData.m_pInstance.m_bCanChangeVolume = false;
            ProfileManager.GetInstance().SaveSoundByVolume(0.0f);

            // Scenes other than Main fall to the game branch, which needs all three game sound
            // singletons to be present.
            if (Application.loadedLevelName == "Main")
            {
                MusicController.m_pInstance.SwitchOff_Volume();
                MainSceneSoundController.m_pInstance.SwitchOff_Volume();
            }
            else
            {
                MusicController.m_pInstance.SwitchOff_Volume();
                SoundController.m_pInstance.SwitchOff_Volume();
                PersistSoundController.m_pInstance.SwitchOff_Volume();
            }
        }
        else
        {
            GameRunningData.m_pInstance.m_bCanChangeVolume = true;
            ProfileManager.GetInstance().SaveSoundByVolume(1.0f);

            if (Application.loadedLevelName == "Main")
            {
                MusicController.m_pInstance.SwitchOn_Volume();
                MainSceneSoundController.m_pInstance.SwitchOn_Volume();
            }
            else
            {
                MusicController.m_pInstance.SwitchOn_Volume();
                SoundController.m_pInstance.SwitchOn_Volume();
                PersistSoundController.m_pInstance.SwitchOn_Volume();
            }
        }

        // Listeners are notified only after the flag, the saved value and the volumes have been
        // updated.
        if (delegate_RefreshSwitchState != null)
            delegate_RefreshSwitchState();
    }
}
