using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    static AudioSource[] Src(string kName) { return Obj(kName).GetComponents<AudioSource>(); }

    static AudioSource Music { get { return Get<AudioSource>("MusicController"); } }

    static float[] Volumes(params string[] kNames)
    {
        return kNames.SelectMany(Src).Select(s => s.volume).Distinct().ToArray();
    }

    static void Switch() { VolumeController.m_pInstance.OnClick_SwitchVolume(); }

    [Fact]
    public void SwitchVolume_FlipsSavesAndSwitchesEveryController()
    {
        StartMain();
        Switch();
        Assert.Equal(0, PlayerPrefs.GetInt("Profile_Music"));
        Assert.Equal(new[] { 0f }, Volumes("MusicController", "MainSceneSoundController"));
        Assert.True(Shown("m_RedLineWithVolumeSwitch"));
        Switch();
        Assert.Equal(new[] { 1f }, Volumes("MusicController", "MainSceneSoundController"));
        Assert.False(Shown("m_RedLineWithVolumeSwitch"));
        Switch();
        Application.LoadLevel("Game");
        PlayerLoop.Run(0.1f);
        Assert.Equal(new[] { 0f }, Volumes("MusicController", "SoundController", "PersistSoundController"));
        Switch();
        Assert.Equal(1, PlayerPrefs.GetInt("Profile_Music"));
        Assert.Equal(new[] { 1f }, Volumes("MusicController", "SoundController", "PersistSoundController"));
    }

    [Fact]
    public void SavedSoundSetting_ReadBackOnNextStart()
    {
        StartMain();
        Switch();
        PlayerLoop.Reset("Main");
        GameRunningData.m_pInstance = new GameRunningData();
        StartMain();
        Assert.False(Data.m_bCanChangeVolume);
        Assert.Equal(new[] { 0f }, Volumes("MusicController", "MainSceneSoundController"));
    }

    [Fact]
    public void MainSceneSound_PlaysOnLogoOrNormalSourcesSilentWhenOff()
    {
        StartMain();
        MainSceneSoundController s = Get<MainSceneSoundController>();
        AudioSource[] a = Src("MainSceneSoundController");
        s.PlaySoundByName("Logo_Zombie");
        s.PlaySoundByName("Button_Click");
        s.PlaySoundByName("Equip");
        Assert.Equal(new[] { "Logo_Zombie", "Equip", "Button_Click" }, a.Select(x => x.clip.name));
        Assert.True(a.All(x => x.isPlaying));
        s.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("MainSceneSoundController"));
        s.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("MainSceneSoundController"));
        Switch();
        s.PlaySoundByName("Button_Fail");
        Assert.Equal(new[] { 0f }, Volumes("MainSceneSoundController"));
        Data.m_bSoundOn = false;
        PlayerLoop.Run(1.1f);
        s.PlaySoundByName("Button_Click");
        Assert.DoesNotContain(a, x => x.isPlaying);
    }

    [Fact]
    public void Music_PlaysEachClipSilencesAndSwitches()
    {
        StartMain();
        MusicController m = MusicController.m_pInstance;
        m.PlayWinMusic();
        Assert.Equal("Music_3", Music.clip.name);
        Assert.False(Music.loop);
        m.PlayOverMusic();
        Assert.Equal("Music_2", Music.clip.name);
        m.PlayMainSceneBGMusic();
        Assert.Equal("Music_0", Music.clip.name);
        Assert.True(Music.loop && Music.isPlaying);
        m.SetSlience();
        Assert.Equal(0f, Music.volume);
        m.SwitchOn_Volume();
        Assert.Equal(1f, Music.volume);
        m.SwitchOff_Volume();
        Assert.Equal(0f, Music.volume);
        Switch();
        m.PlayBossMusic();
        PlayerLoop.Run(2.5f);
        Assert.Equal(0f, Music.volume);
        Switch();
        Assert.Equal(1f, Music.volume);
    }

    [Fact]
    public void NormalMusic_BossClipOnLevelsDivisibleByTenAnd96()
    {
        StartMain();
        foreach ((int nLevel, string kClip) in new[] { (10, "Music_5"), (96, "Music_5"), (21, "Music_0") })
        {
            Data.m_nCurrentSelectLevel = nLevel;
            MusicController.m_pInstance.PlayNormalMusic();
            Assert.Equal(kClip, Music.clip.name);
            Assert.True(Music.loop);
        }
    }

    [Fact]
    public void MusicFades_WarningFadesToZeroThenPlaysOnceBossFadesInToOne()
    {
        StartMain();
        MusicController.m_pInstance.PlayWarningMusic();
        PlayerLoop.Run(1.7f);
        Assert.Equal("Music_0", Music.clip.name);
        Assert.InRange(Music.volume, 0.05f, 0.15f);
        PlayerLoop.Run(0.2f);
        Assert.Equal("Music_4", Music.clip.name);
        Assert.False(Music.loop);
        Assert.Equal(1f, Music.volume);
        PlayerLoop.Run(1f);
        Assert.Equal(1f, Music.volume);
        MusicController.m_pInstance.PlayBossMusic();
        Assert.Equal("Music_5", Music.clip.name);
        Assert.InRange(Music.volume, 0.05f, 0.15f);
        PlayerLoop.Run(2.5f);
        Assert.Equal(1f, Music.volume);
    }

    [Fact]
    public void GameSound_PlaysNamedSoundsSilencesAndSwitches()
    {
        StartGame();
        SoundController s = SoundController.m_pInstance;
        AudioSource[] a = Src("SoundController");
        s.PlayAttackSound();
        s.PlayFenceBeAttackedSound();
        s.PlayDeadSound();
        Assert.Equal("BLOOD&Explosion_1", a[0].clip.name);
        Assert.Equal("BLOOD&Explosion_2", a[1].clip.name);
        Assert.StartsWith("hitzombie", a[2].clip.name);
        PlayerLoop.Run(1.1f);
        s.PlaySoundByName("Kid_Cry");
        Obj("StarAnimSound").SendMessage("PlayLeftStarSound");
        Obj("NewScoreLogoAnimContr").SendMessage("OnAnim_PlaySound");
        Assert.Equal(new[] { "Kid_Cry", "Star1", "NewHighScoreIcon" }, a.Select(x => x.clip.name));
        Assert.True(a.All(x => x.isPlaying));
        s.SetSilence();
        Assert.Equal(new[] { 1f, 0f, 0f }, a.Select(x => x.volume));
        s.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("SoundController"));
        s.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("SoundController"));
    }

    [Fact]
    public void GameSound_RestartsPlayingClipElseTakesSourceNotUsedLast()
    {
        StartGame();
        SoundController s = SoundController.m_pInstance;
        AudioSource[] a = Src("SoundController");
        s.PlaySoundByName("Star1");
        s.PlaySoundByName("Star2");
        s.PlaySoundByName("Star3");
        PlayerLoop.Run(0.5f);
        s.PlaySoundByName("Star1");
        PlayerLoop.Run(0.6f);
        Assert.Equal(new[] { true, false, false }, a.Select(x => x.isPlaying));
        s.PlaySoundByName("Star2");
        s.PlaySoundByName("Star3");
        s.PlaySoundByName("Kid_Cry");
        Assert.Equal("Kid_Cry", a[0].clip.name);
        s.PlaySoundByName("Kid_Noplease");
        Assert.Equal(new[] { "Kid_Cry", "Kid_Noplease", "Star3" }, a.Select(x => x.clip.name));
    }

    [Fact]
    public void PersistSound_LoopsStopsAndSwitches()
    {
        StartGame();
        PersistSoundController p = PersistSoundController.m_pInstance;
        AudioSource[] a = Src("PersistSoundController");
        p.PlaySoundByName("Persist_01");
        p.PlaySoundByName("Persist_02");
        PlayerLoop.Run(6f);
        Assert.Equal(new[] { true, true, false }, a.Select(x => x.isPlaying));
        Assert.True(a[0].loop);
        p.StopSoundByName("Persist_01");
        Assert.False(a[0].isPlaying);
        Assert.Equal(0f, a[0].volume);
        Assert.True(a[1].isPlaying);
        p.StopAll();
        Assert.DoesNotContain(a, x => x.isPlaying);
        p.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("PersistSoundController"));
        p.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("PersistSoundController"));
    }

    [Fact]
    public void PersistSound_WrapsRoundWhenAllSourcesBusy()
    {
        StartGame();
        PersistSoundController p = PersistSoundController.m_pInstance;
        AudioSource[] a = Src("PersistSoundController");
        p.PlaySoundByName("Persist_01");
        p.PlaySoundByName("Persist_02");
        p.PlaySoundByName("Persist_03");
        p.PlaySoundByName("Persist_02");
        Assert.Equal(new[] { "Persist_02", "Persist_02", "Persist_03" }, a.Select(x => x.clip.name));
        p.PlaySoundByName("Persist_01");
        p.PlaySoundByName("Persist_01");
        Assert.Equal(new[] { "Persist_02", "Persist_01", "Persist_01" }, a.Select(x => x.clip.name));
        p.PlaySoundByName("Persist_03");
        Assert.Equal("Persist_03", a[0].clip.name);
    }
}
