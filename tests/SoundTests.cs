/*
 * Exercises the three sound controllers and the music controller in the built scenes. Tests read
 * the AudioSource components on each controller's object to see which clip every source holds,
 * whether it plays and at what volume. The global switch goes through the VolumeController
 * singleton, which saves the setting and flips the controllers present, so tests switch and then
 * check other controllers. PlayerLoop.Run advances time between calls so that clips end and fades
 * move on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    /// <summary>
    /// Returns every source on the named object in component order; tests index this array to see
    /// which source a clip landed on.
    /// </summary>
    static AudioSource[] Src(string kName) { return Obj(kName).GetComponents<AudioSource>(); }

    static AudioSource Music { get { return Get<AudioSource>("MusicController"); } }

    /// <summary>
    /// Gives the distinct volumes across every source of the named objects, so a single 0 or 1
    /// means all of them share that volume.
    /// </summary>
    static float[] Volumes(params string[] kNames)
    {
        return kNames.SelectMany(Src).Select(pSource => pSource.volume).Distinct().ToArray();
    }

    static void Switch() { VolumeController.m_pInstance.OnClick_SwitchVolume(); }

    [Fact]
    public void SwitchVolume_FlipsSavesAndSwitchesEveryController()
    {
        StartMain();
        // Switching off saves 0 under Profile_Music and silences both Main controllers. The third
        // switch turns sound off before Game loads, so the game controllers start silent, and the
        // fourth, made in Game, saves 1.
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
        // Only the loop and the live data are reset, not PlayerPrefs, so the second start reads
        // the saved off setting back.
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
        MainSceneSoundController pSound = Get<MainSceneSoundController>();
        AudioSource[] pSources = Src("MainSceneSoundController");
        // Three clips fill the three sources in the order Logo_Zombie, Equip, Button_Click, even
        // though Button_Click was played second.
        pSound.PlaySoundByName("Logo_Zombie");
        pSound.PlaySoundByName("Button_Click");
        pSound.PlaySoundByName("Equip");
        Assert.Equal(new[] { "Logo_Zombie", "Equip", "Button_Click" }, pSources.Select(pSource => pSource.clip.name));
        Assert.True(pSources.All(pSource => pSource.isPlaying));
        pSound.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("MainSceneSoundController"));
        pSound.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("MainSceneSoundController"));
        // With the global switch off, a newly played sound still sits at volume 0.
        Switch();
        pSound.PlaySoundByName("Button_Fail");
        Assert.Equal(new[] { 0f }, Volumes("MainSceneSoundController"));
        // Clearing m_bSoundOn and running past the earlier clips leaves nothing playing after
        // another call.
        Data.m_bSoundOn = false;
        PlayerLoop.Run(1.1f);
        pSound.PlaySoundByName("Button_Click");
        Assert.DoesNotContain(pSources, pSource => pSource.isPlaying);
    }

    [Fact]
    public void Music_PlaysEachClipSilencesAndSwitches()
    {
        StartMain();
        MusicController pMusic = MusicController.m_pInstance;
        // Win and over music play once, while the main background loops.
        pMusic.PlayWinMusic();
        Assert.Equal("Music_3", Music.clip.name);
        Assert.False(Music.loop);
        pMusic.PlayOverMusic();
        Assert.Equal("Music_2", Music.clip.name);
        pMusic.PlayMainSceneBGMusic();
        Assert.Equal("Music_0", Music.clip.name);
        Assert.True(Music.loop && Music.isPlaying);
        // SetSlience and the controller's own switches move only the music volume between 0 and 1.
        pMusic.SetSlience();
        Assert.Equal(0f, Music.volume);
        pMusic.SwitchOn_Volume();
        Assert.Equal(1f, Music.volume);
        pMusic.SwitchOff_Volume();
        Assert.Equal(0f, Music.volume);
        // With the global switch off, the boss fade-in is still at 0 after 2.5 s; switching back
        // on restores 1.
        Switch();
        pMusic.PlayBossMusic();
        PlayerLoop.Run(2.5f);
        Assert.Equal(0f, Music.volume);
        Switch();
        Assert.Equal(1f, Music.volume);
    }

    [Fact]
    public void NormalMusic_BossClipOnLevelsDivisibleByTenAnd96()
    {
        StartMain();
        // Levels 10 and 96 play the boss clip and level 21 the normal one, all looping.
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
        // The warning fade keeps Music_0 and lowers it to about 0.1 by 1.7 s. By 1.9 s Music_4 has
        // started once at full volume, and it still holds 1 a second later. The boss clip then
        // starts near 0.1 and reaches 1 within 2.5 s.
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
        SoundController pSound = SoundController.m_pInstance;
        AudioSource[] pSources = Src("SoundController");
        // After these three calls the sources hold the two explosion clips and a clip whose name
        // starts with hitzombie; only that prefix is checked.
        pSound.PlayAttackSound();
        pSound.PlayFenceBeAttackedSound();
        pSound.PlayDeadSound();
        Assert.Equal("BLOOD&Explosion_1", pSources[0].clip.name);
        Assert.Equal("BLOOD&Explosion_2", pSources[1].clip.name);
        Assert.StartsWith("hitzombie", pSources[2].clip.name);
        // Running 1.1 s lets these clips end, so the next three sounds fill sources 0 to 2 in call
        // order, two of them sent as messages to other objects.
        PlayerLoop.Run(1.1f);
        pSound.PlaySoundByName("Kid_Cry");
        Obj("StarAnimSound").SendMessage("PlayLeftStarSound");
        Obj("NewScoreLogoAnimContr").SendMessage("OnAnim_PlaySound");
        Assert.Equal(new[] { "Kid_Cry", "Star1", "NewHighScoreIcon" }, pSources.Select(pSource => pSource.clip.name));
        Assert.True(pSources.All(pSource => pSource.isPlaying));
        // SetSilence leaves the first source at 1 and mutes the other two.
        pSound.SetSilence();
        Assert.Equal(new[] { 1f, 0f, 0f }, pSources.Select(pSource => pSource.volume));
        pSound.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("SoundController"));
        pSound.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("SoundController"));
    }

    [Fact]
    public void GameSound_RestartsPlayingClipElseTakesSourceNotUsedLast()
    {
        StartGame();
        SoundController pSound = SoundController.m_pInstance;
        AudioSource[] pSources = Src("SoundController");
        // Star1 to Star3 fill all three sources; Star1 is replayed at 0.5 s, which restarts it, so
        // after 1.1 s only source 0 still plays.
        pSound.PlaySoundByName("Star1");
        pSound.PlaySoundByName("Star2");
        pSound.PlaySoundByName("Star3");
        PlayerLoop.Run(0.5f);
        pSound.PlaySoundByName("Star1");
        PlayerLoop.Run(0.6f);
        Assert.Equal(new[] { true, false, false }, pSources.Select(pSource => pSource.isPlaying));
        pSound.PlaySoundByName("Star2");
        pSound.PlaySoundByName("Star3");
        // Kid_Cry takes source 0 and Kid_Noplease source 1, leaving Star3 on source 2.
        pSound.PlaySoundByName("Kid_Cry");
        Assert.Equal("Kid_Cry", pSources[0].clip.name);
        pSound.PlaySoundByName("Kid_Noplease");
        Assert.Equal(new[] { "Kid_Cry", "Kid_Noplease", "Star3" }, pSources.Select(pSource => pSource.clip.name));
    }

    [Fact]
    public void PersistSound_LoopsStopsAndSwitches()
    {
        StartGame();
        PersistSoundController pPersist = PersistSoundController.m_pInstance;
        AudioSource[] pSources = Src("PersistSoundController");
        // After 6 s both clips still loop and source 2 is idle; stopping one stops its source and
        // zeroes its volume without touching the other.
        pPersist.PlaySoundByName("Persist_01");
        pPersist.PlaySoundByName("Persist_02");
        PlayerLoop.Run(6f);
        Assert.Equal(new[] { true, true, false }, pSources.Select(pSource => pSource.isPlaying));
        Assert.True(pSources[0].loop);
        pPersist.StopSoundByName("Persist_01");
        Assert.False(pSources[0].isPlaying);
        Assert.Equal(0f, pSources[0].volume);
        Assert.True(pSources[1].isPlaying);
        pPersist.StopAll();
        Assert.DoesNotContain(pSources, pSource => pSource.isPlaying);
        pPersist.SwitchOn_Volume();
        Assert.Equal(new[] { 1f }, Volumes("PersistSoundController"));
        pPersist.SwitchOff_Volume();
        Assert.Equal(new[] { 0f }, Volumes("PersistSoundController"));
    }

    [Fact]
    public void PersistSound_WrapsRoundWhenAllSourcesBusy()
    {
        StartGame();
        PersistSoundController pPersist = PersistSoundController.m_pInstance;
        AudioSource[] pSources = Src("PersistSoundController");
        // Three sounds fill sources 0 to 2. With all of them busy, the next play wraps to source
        // 0, then to sources 1 and 2, then to 0 again: 02,02,03, then 02,01,01, then 03 on the
        // first.
        pPersist.PlaySoundByName("Persist_01");
        pPersist.PlaySoundByName("Persist_02");
        pPersist.PlaySoundByName("Persist_03");
        pPersist.PlaySoundByName("Persist_02");
        Assert.Equal(new[] { "Persist_02", "Persist_02", "Persist_03" }, pSources.Select(pSource => pSource.clip.name));
        pPersist.PlaySoundByName("Persist_01");
        pPersist.PlaySoundByName("Persist_01");
        Assert.Equal(new[] { "Persist_02", "Persist_01", "Persist_01" }, pSources.Select(pSource => pSource.clip.name));
        pPersist.PlaySoundByName("Persist_03");
        Assert.Equal("Persist_03", pSources[0].clip.name);
    }
}
