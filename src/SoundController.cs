/*
 * Plays one-shot named effects over every AudioSource on this GameObject and adds helpers that
 * pick fixed or random clip names. Awake publishes the static instance. InitScript must run before
 * playback, since it gathers the sources, builds the list of three hit clip names and applies the
 * starting volume. Each request either restarts the source already playing that clip, takes an
 * idle source, or replaces a source other than the last used.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public static SoundController m_pInstance = null;
	
	public AudioClip[] m_SoundArray;	
    AudioSource[] m_SoundSources;

    string[] deadSound;

    int m_nLastSoundUsePlayerIndex = -1;
	// Use this for initialization
    public void Awake()
    {
        m_pInstance = this;
    }

    public void InitScript()
    {
        m_SoundSources = gameObject.GetComponents<AudioSource>();

        deadSound = new string[] { "hitzombie", "hitzombie2", "hitzombie3" };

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
		
		for(int i = 0; i < m_SoundArray.Length; ++i)
		{
			if(m_SoundArray[i].name == kSoundName)
			{
				kAudioClip = m_SoundArray[i];
			}
		}
		
		if(kAudioClip == null)
			return;
		
		// A repeat of a clip that is still playing restarts that same source rather than stacking
		// a second copy.
		for(int i = 0; i < m_SoundSources.Length; ++i)
		{
            if (m_SoundSources[i].isPlaying && m_SoundSources[i].clip.name == kSoundName)
            {
                MusicController.m_pInstance.SetVolume(m_SoundSources[i], 1.0f);
                m_SoundSources[i].clip = kAudioClip;
                m_SoundSources[i].Play();
                m_nLastSoundUsePlayerIndex = i;
                return;
            }
		}
		
		for(int i = 0; i < m_SoundSources.Length; ++i)
		{
			if(!m_SoundSources[i].isPlaying)
			{
				m_SoundSources[i].clip = kAudioClip;
                MusicController.m_pInstance.SetVolume(m_SoundSources[i], 1.0f);

				m_SoundSources[i].Play();

                m_nLastSoundUsePlayerIndex = i;
				return;
			}else if(i == m_SoundSources.Length - 1)
			{
				// Reached only when every source is busy, and takes the first source other than
				// the last used one. Example: last index 0 picks 1, and any other value picks 0.
				// With a single source already marked as last used, nothing plays.
				for(int j = 0; j < m_SoundSources.Length; j++)
				{
					if(j != m_nLastSoundUsePlayerIndex)
					{
                        MusicController.m_pInstance.SetVolume(m_SoundSources[j], 1.0f);
						m_SoundSources[j].clip = kAudioClip;
						m_SoundSources[j].Play();
						m_nLastSoundUsePlayerIndex = j;
						return;
					}
				}
			}
				
		}
				
    }

    public void PlayDeadSound()
    {
        // Random.Range with ints excludes the upper bound, so any of the three names can be
        // chosen.
        PlaySoundByName(deadSound[Random.Range(0, deadSound.Length)]);
    }

    public void PlayAttackSound()
    {
        PlaySoundByName("BLOOD&Explosion_1");
    }

    public void PlayFenceBeAttackedSound()
    {
        PlaySoundByName("BLOOD&Explosion_2");
    }

    /// <summary>
    /// 设置静音。
    /// </summary>
    public void SetSilence()
    {
        // Sources without a clip are skipped. The two kid cry clips keep their volume while every
        // other source is zeroed, without checking GameRunningData.
        for (int i = 0, count = m_SoundSources.Length; i < count; i++)
        {
            if (m_SoundSources[i].clip == null)
            {
                continue;
            }
            if (m_SoundSources[i].clip.name != "Kid_Cry" && m_SoundSources[i].clip.name != "Kid_Noplease")
            {
                m_SoundSources[i].volume = 0.0f;
            }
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
