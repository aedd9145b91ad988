/*
 * Starts the Main scene and the console example program and checks what they show and print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
    [Fact]
    public void Startup_PutsUpBannerMusicAndTitleAfterHalfASecond()
    {
        // A time scale of 0.5 set before startup is back at 1 by 0.4 s, while the main window
        // waits until after the 0.5 s startup.
        Time.timeScale = 0.5f;
        Scenes.BuildMain();
        PlayerLoop.Run(0.4f);
        Assert.False(Shown("windowMain"));
        Assert.Equal(1f, Time.timeScale);
        PlayerLoop.Run(0.2f);
        Assert.True(AdMobAndroid.m_bBannerShown);
        Assert.Equal("Music_0", Get<AudioSource>("MusicController").clip.name);
        Assert.True(Shown("windowMain"));
        Assert.True(Get<Animator>("m_Logo").GetBool("run"));
        Assert.Null(PlayerLoop.LastError);
    }

    [Fact]
    public void Example_PrintsSoundAndLooksAndCallsStaticallyOnlyTheHostEvents()
    {
        TextReader kIn = Console.In;
        // These commands on standard input drive Program.Main, and its output is captured. The
        // PlayerPrefs command is rejected, so the gift flag stays unset. Loading Game reports 101
        // objects before its music starts.
        Console.SetIn(new StringReader("MainGameUIController OnClick_SoundBtnClickFail\nPlayerPrefs SetInt Profile_GiftBought 1\n"
            + "MainGameUIController OnClick_UpgradeBtn\nApplication LoadLevel Game\n"));
        string kOut;
        try
        {
            kOut = Logged(Program.Main);
        }
        finally
        {
            Console.SetIn(kIn);
        }
        Assert.Contains("  time   scale 1\n", kOut);
        Assert.Contains("  anim   m_Logo finished=False run=True\n", kOut);
        Assert.Contains("  sound  MainSceneSoundController plays Button_Fail\n", kOut);
        Assert.Contains("no object or class named PlayerPrefs\n", kOut);
        Assert.False(Data.m_bIsGiftBought);
        Assert.Contains("  look   m_FenceUpgradeSprite[0] shader GrayShader\n", kOut);
        Assert.Contains("  moved  m_FenceEquipSprite (0.09, 2.09, 0)\n", kOut);
        Assert.Contains("  scene Game loaded: 101 objects\n  sound  MusicController plays Music_0\n", kOut);
    }
}
