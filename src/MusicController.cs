/*
 * Plays background music through the AudioSource on this GameObject, picking clips from
 * m_MusicArray by index. InitScript applies the starting volume and starts the level track, and
 * the Play methods set looping and choose an index. Warning and boss tracks add timed fades,
 * driven by InvokeRepeating or a coroutine, that use m_fSpeed as their step. SetVolume and
 * ChangeVolume ignore their writes while GameRunningData disallows volume changes.
 */
using UnityEngine;
using System.Collections;

public class MusicController : MonoBehaviour 
{
	public static MusicController m_pInstance = null;
    public AudioClip[] m_MusicArray;

    int m_nRepeatCount = 0;
    float m_fSpeed = 0.1f;

	// Use this for initialization
    void Awake()
    {
        m_pInstance = this;
    }

    public void SetVolume(AudioSource kAudioSrc,float kValue)
    {
        if (!GameRunningData.m_pInstance.m_bCanChangeVolume)
            return;

        kAudioSrc.volume = kValue;
    }

    public void ChangeVolume(AudioSource kAudioSrc,float kValue)
    {
        if (!GameRunningData.m_pInstance.m_bCanChangeVolume)
            return;

        kAudioSrc.volume += kValue;
    }

    public void InitScript()
    {
        m_pInstance = this;

        InitVolume();

        if (m_MusicArray != null)
        {
            PlayNormalMusic();
        }	
    }

    //初始化音量
    void InitVolume()
    {
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            SetVolume(audio, 1.0f);
        }
        else
        {
            audio.volume = 0.0f;
        }
    }
	
    public void PlayMusicByIndex(int MusicIndex)
    {
        if (!GameRunningData.m_pInstance.m_bMusicOn)
            return;

        if (m_MusicArray == null)
            return;

        if (MusicIndex >= m_MusicArray.Length)
            return;

        SetVolume(audio, 1.0f);
        audio.clip = m_MusicArray[MusicIndex];
        audio.Play();
    }

    public void PlayNormalMusic()
    {
        audio.loop = true;

        int MusicIndex = 0;

        int nCurLevel = GameRunningData.m_pInstance.m_nCurrentSelectLevel;

        // Example: level 20 or 96 gives index 5, the clip PlayBossMusic also uses; level 7 stays
        // on index 0.
        if (nCurLevel % 10 == 0 || nCurLevel == 96)
        {
            MusicIndex = 5;
        }

        PlayMusicByIndex(MusicIndex);
    }

    public void PlayMainSceneBGMusic()
    {
        audio.loop = true;

        int MusicIndex = 0;
        PlayMusicByIndex(MusicIndex);
    }

    //播放战斗背景音乐
    public void PlayWarningMusic()
    {
        m_nRepeatCount = 0;
        // Starts at once and repeats every 0.2 seconds until the tenth tick cancels it.
        InvokeRepeating("ReduceVolumeAndPlayWarningMusic", 0.0f, 0.2f);
    }

    void ReduceVolumeAndPlayWarningMusic()
    {
        ++m_nRepeatCount;
        
        ChangeVolume(audio, -m_fSpeed);

        // Ten ticks of 0.1 lower the volume by 1.0 over about 1.8 seconds; PlayMusicByIndex then
        // sets it back to 1 before the non-looping clip 4 starts.
        if (m_nRepeatCount == 10)
        {
            m_nRepeatCount = 0;
            audio.loop = false;
            PlayMusicByIndex(4);
            CancelInvoke("ReduceVolumeAndPlayWarningMusic");
        }
    }

    public void PlayBossMusic()
    {
        audio.loop = true;
        PlayMusicByIndex(5);
        StartCoroutine(WaitAnd_IncreaseBossMusicVolume());
    }

    IEnumerator WaitAnd_IncreaseBossMusicVolume()
    {
        if (!GameRunningData.m_pInstance.m_bCanChangeVolume)
            yield break;

        // Starts silent, then gains 0.1 every 0.2 seconds, reaching full volume in about two
        // seconds.
        audio.volume = 0.0f;

        while (audio.volume < 1.0f)
        {
            audio.volume += m_fSpeed;
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void PlayWinMusic()
    {
        audio.loop = false;
        PlayMusicByIndex(3);
    }

    public void PlayOverMusic()
    {
        audio.loop = false;
        PlayMusicByIndex(2);
    }

    public void SetSlience()
    {
        SetVolume(audio, 0.0f);
    }

    #region 改变声音开关
    //打开声音
    public void SwitchOn_Volume()
    {
        // Writes the volume directly, skipping the flag check in SetVolume, because
        // VolumeController changes that flag just before calling this.
        audio.volume= 1.0f;
    }

    //关闭声音
    public void SwitchOff_Volume()
    {
        audio.volume = 0.0f;
    }
    #endregion
}
