/*
 * Plays looping named clips over every AudioSource on this GameObject and stops them by clip name.
 * Awake publishes the static instance. InitScript must run before any other call, because it
 * collects the sources, stops them all and applies the starting volume. Playback takes the first
 * idle source, and when every source is busy it rotates to the one after the last used.
 */
using UnityEngine;

public class PersistSoundController : MonoBehaviour 
{
	public static PersistSoundController m_pInstance = null;	
	public AudioClip[] m_SoundArray;

    AudioSource[] m_SoundSources;

    int m_nLastPlayIndex = 0;
	// Use this for initialization
    public void Awake()
    {
        m_pInstance = this;
    }

    public void InitScript()
    {
        m_SoundSources = gameObject.GetComponents<AudioSource>();
        StopAll();
        InitVolume();
    }

    //初始化音量
    void InitVolume()
    {
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            for (int i = 0; i < m_SoundSources.Length; ++i)
            {
                MusicController.m_pInstance.SetVolume(m_SoundSources[i], 1.0f);
            }
        }
        else
        {
            for (int i = 0; i < m_SoundSources.Length; ++i)
            {
                m_SoundSources[i].volume = 0.0f;
            }
        }
    }
	
    public void PlaySoundByName(string kSoundName)
    {
        if (!GameRunningData.m_pInstance.m_bSoundOn)
            return;

		if(m_SoundArray == null)
			return;
		
		AudioClip kAudioClip = null;
		
		// The last clip with a matching name wins; no match plays nothing.
		for(int i = 0; i < m_SoundArray.Length; ++i)
		{
			if(m_SoundArray[i].name == kSoundName)
			{
				kAudioClip = m_SoundArray[i];
			}
		}
		
		if(kAudioClip == null)
			return;
		
		for(int i = 0,iLength = m_SoundSources.Length; i < iLength; ++i)
		{
			if(!m_SoundSources[i].isPlaying)
			{
                MusicController.m_pInstance.SetVolume(m_SoundSources[i], 1.0f);
                m_SoundSources[i].clip = kAudioClip;
                m_SoundSources[i].loop = true;
                m_SoundSources[i].Play();
                m_nLastPlayIndex = i;
                return;
			}
			else if(i == iLength - 1)
			{
				// This branch is reached only when every source is playing, because an idle one
				// would already have returned. Example: three busy sources with last index 1 reuse
				// index 2, and last index 2 wraps to 0.
				int index = (m_nLastPlayIndex + 1) % iLength;

                MusicController.m_pInstance.SetVolume(m_SoundSources[index], 1.0f);
                m_SoundSources[index].clip = kAudioClip;
                m_SoundSources[index].loop = true;
                m_SoundSources[index].Play();
                m_nLastPlayIndex = index;
			}
		}
				
    }

    public void StopSoundByName(string kSoundName)
    {
        for (int i = 0; i < m_SoundSources.Length; ++i)
        {
            if (m_SoundSources[i].isPlaying && m_SoundSources[i].clip.name == kSoundName)
            {
                // Only the first source playing that clip is stopped; its volume is zeroed, and
                // the next PlaySoundByName raises it back to 1.
                MusicController.m_pInstance.SetVolume(m_SoundSources[i], 0.0f);
                m_SoundSources[i].Stop();
                return;
            }
        }
    }

    public void StopAll()
    {
        for (int i = 0; i < m_SoundSources.Length; ++i )
        {
            m_SoundSources[i].Stop();
        }
    }

    #region 改变声音开关
    //打开声音
    public void SwitchOn_Volume()
    {
        for (int i = 0; i < m_SoundSources.Length; ++i)
        {
            m_SoundSources[i].volume = 1.0f;
        }
    }

    //关闭声音
    public void SwitchOff_Volume()
    {
        for (int i = 0; i < m_SoundSources.Length; ++i)
        {
            m_SoundSources[i].volume = 0.0f;
        }
    }
    #endregion
}
