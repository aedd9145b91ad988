/*
 * Plays short named clips in the main scene over three AudioSources taken from this GameObject in
 * component order. The first source is kept for clips listed as logo sounds, and the other two
 * share everything else. Awake publishes the static instance and fetches the sources, and
 * InitScript then applies the starting volume once the shared volume flag has been set. Playback
 * is skipped while sound is off in GameRunningData.
 */
using UnityEngine;

public class MainSceneSoundController : MonoBehaviour 
{
    public static MainSceneSoundController m_pInstance = null;
    public AudioClip[] m_SoundArray;

    AudioSource[] m_SoundSources;
    AudioSource m_LogoSoundSource;
    AudioSource m_NormalSoundSource;
    AudioSource m_NormalSoundSource_02;

    string[] m_logoSoundNames;

    int m_nLastSoundUsePlayerIndex = -1;

	// Use this for initialization
    void Awake()
    {
        m_pInstance = this;

        m_logoSoundNames = new string[] { "Logo_Zombie" };

        // Needs at least three AudioSource components, or the indexing below throws.
        m_SoundSources = gameObject.GetComponents<AudioSource>();

        m_LogoSoundSource = m_SoundSources[0];
        m_NormalSoundSource = m_SoundSources[1];
        m_NormalSoundSource_02 = m_SoundSources[2];
    }

    public void InitScript()
    {
        InitVolume();
    }

    void InitVolume()
    {
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            m_LogoSoundSource.volume = 1.0f;
            m_NormalSoundSource.volume = 1.0f;
            m_NormalSoundSource_02.volume = 1.0f;
        }
        else
        {
            m_LogoSoundSource.volume = 0.0f;
            m_NormalSoundSource.volume = 0.0f;
            m_NormalSoundSource_02.volume = 0.0f;
        }
    }

    public void PlaySoundByName(string kSoundName)
    {
        if (!GameRunningData.m_pInstance.m_bSoundOn)
            return;

        if (null == m_SoundArray)
            return;

        AudioClip kAudioClip = null;

        // There is no break, so when several clips share a name the last one in the array is used;
        // no match leaves null and plays nothing.
        for (int i = 0; i < m_SoundArray.Length; ++i)
        {
            if (m_SoundArray[i].name == kSoundName)
            {
                kAudioClip = m_SoundArray[i];
            }
        }

        if (kAudioClip == null)
            return;

        if (IsLogoSound(kSoundName))
        {
            MusicController.m_pInstance.SetVolume(m_LogoSoundSource, 1.0f);
            m_LogoSoundSource.clip = kAudioClip;
            m_LogoSoundSource.Play();
        }
        else
        {
            MusicController.m_pInstance.SetVolume(m_NormalSoundSource, 1.0f);

            // The second normal source is preferred while idle; once it is busy, the first one is
            // restarted with the new clip, cutting off whatever it was playing.
            if(!m_NormalSoundSource_02.isPlaying)
            {
                m_NormalSoundSource_02.clip = kAudioClip;
                m_NormalSoundSource_02.Play();
            }
            else
            {                
                m_NormalSoundSource.clip = kAudioClip;
                m_NormalSoundSource.Play();
            }
        }
    }

    bool IsLogoSound(string kSoundName)
    {
        for (int i = 0; i < m_logoSoundNames.Length; i++)
        {
            // Exact, case-sensitive match against the fixed list built in Awake.
            if (kSoundName.Equals(m_logoSoundNames[i]))
                return true;
        }

        return false;
    }

    #region 改变声音开关
    //打开声音
    public void SwitchOn_Volume()
    {
        m_LogoSoundSource.volume = 1.0f;
        m_NormalSoundSource.volume = 1.0f;
        m_NormalSoundSource_02.volume = 1.0f;
    }

    //关闭声音
    public void SwitchOff_Volume()
    {
        m_LogoSoundSource.volume = 0.0f;
        m_NormalSoundSource.volume = 0.0f;
        m_NormalSoundSource_02.volume = 0.0f;
    }
    #endregion
}
