/*
 * Tests the daily login reward. SaveLogin writes the saved day, claim flag and a date some days
 * back, then rebuilds GameRunningData. Each test then starts Main and checks the current day, the
 * claim state, the three notice lights and the login window's slots. The last two tests check that
 * the login and help windows hide whatever they cover and bring it back when closed.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class DailyLoginTests : SceneTest
{
    /// <summary>
    /// The date is formatted with the invariant culture, so the saved text does not depend on the
    /// machine's locale. A kDaysAgo of 1 looks like yesterday's login and 0 like today's.
    /// </summary>
    static void SaveLogin(int kDay, bool kGot, int kDaysAgo)
    {
        string kDate = DateTime.Today.AddDays(-kDaysAgo).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(ProfileManager.m_sSaveFile + "LoginDate", kDate);
        PlayerPrefs.SetInt(ProfileManager.m_sSaveFile + "LoginDay", kDay);
        PlayerPrefs.SetInt(ProfileManager.m_sSaveFile + "LoginGot", kGot ? 1 : 0);
        // The instance is rebuilt after the writes so that it loads these values.
        GameRunningData.m_pInstance = new GameRunningData();
    }

    [Fact]
    public void DayTracking_NewDayMovesToNextDayUnclaimedAndLightsNotices()
    {
        // Day 3 claimed yesterday: today is day 4, unclaimed, the day is saved, and all three
        // notices light.
        SaveLogin(3, true, 1);
        StartMain();
        Assert.Equal(4, Data.m_nCurrentDay);
        Assert.False(Data.m_bIsGot);
        Assert.Equal(4, new GameRunningData().m_nCurrentDay);
        Assert.True(Shown("m_RedNotice"));
        Assert.True(Shown("m_TreasureLit"));
        Assert.True(Shown("m_WindowLit"));
    }

    [Fact]
    public void LoginDay_FirstStartIsDayOneWrapsAfterLastAndSameDayKeepsClaim()
    {
        StartMain();
        Assert.Equal(1, Data.m_nCurrentDay);

        // The last day claimed two days ago wraps back to day 1.
        SaveLogin(Common.TOTAL_DAYS, true, 2);
        PlayerLoop.Reset("Main");
        StartMain();
        Assert.Equal(1, Data.m_nCurrentDay);

        // A login already made today keeps day 5 and its claim, so the red notice stays off.
        SaveLogin(5, true, 0);
        PlayerLoop.Reset("Main");
        StartMain();
        Assert.Equal(5, Data.m_nCurrentDay);
        Assert.True(Data.m_bIsGot);
        Assert.False(Shown("m_RedNotice"));
    }

    [Fact]
    public void LoginWindow_OpensLaterShowsDaysAndGrantsTodaysRewardOnce()
    {
        SaveLogin(2, true, 1);
        StartMain();
        EveryDayUIController pDaily = Get<EveryDayUIController>();
        // The login window appears only after the second Step following the click, not after the
        // first.
        pDaily.OnClick_PlayGameToEveryDayLoginWin();
        PlayerLoop.Step();
        Assert.False(Shown("m_EveryDayLoginWindow"));
        PlayerLoop.Step();
        Assert.True(Shown("m_EveryDayLoginWindow"));
        Assert.False(Shown("m_BackBtn"));
        // Day 1, already claimed, shows its flag and an empty label. Day 2, today's, shows 3 with
        // the B icon, and day 3 shows 200.
        Assert.True(Shown("m_OkFlag[1]"));
        Assert.False(Shown("m_OkFlag[2]"));
        Assert.Equal("", Text("m_LoginRewardslbl[1]"));
        Assert.Equal("3", Text("m_LoginRewardslbl[2]"));
        Assert.Equal("03_UI_Daily_IconB", Get<UISprite>("m_daySpriteBG[2]").spriteName);
        Assert.Equal("200", Text("m_LoginRewardslbl[3]"));

        // Claiming grants today's 3 gems and saves the claim. It also closes the window back to
        // mode select, shows the back button and turns all three notices off.
        pDaily.OnClick_GetLoginReward();
        Assert.False(Shown("m_EveryDayLoginWindow"));
        Assert.True(Shown("windowSelectModeScene"));
        Assert.True(Shown("m_BackBtn"));
        Assert.False(Shown("m_RedNotice"));
        Assert.False(Shown("m_TreasureLit"));
        Assert.False(Shown("m_WindowLit"));
        Assert.Equal("X 3", Text("m_nGemLbl"));
        GameRunningData pSaved = new GameRunningData();
        Assert.Equal(3, pSaved.m_nGemNums);
        Assert.True(pSaved.m_bIsGot);

        // A second claim adds nothing. Once today is claimed, the play button no longer opens the
        // window, even 0.1 seconds later.
        pDaily.OnClick_GetLoginReward();
        Assert.Equal(3, Data.m_nGemNums);
        pDaily.OnClick_PlayGameToEveryDayLoginWin();
        PlayerLoop.Run(0.1f);
        Assert.False(Shown("m_EveryDayLoginWindow"));
    }

    [Fact]
    public void LoginWindow_RestoresModeSelectItHid()
    {
        StartMain();
        // The login window brings back whichever of mode select or story mode it hid, and the
        // other window stays hidden.
        Obj("windowSelectModeScene").SetActive(true);
        EveryDayUIController pDaily = Get<EveryDayUIController>();
        pDaily.OnClick_OpenEveryDayLogin();
        Assert.False(Shown("windowSelectModeScene"));
        pDaily.OnClick_GetLoginReward();
        Assert.True(Shown("windowSelectModeScene"));
        Assert.False(Shown("windowSelectSceneBG"));

        Obj("windowSelectModeScene").SetActive(false);
        Obj("windowSroryMode").SetActive(true);
        pDaily.OnClick_OpenEveryDayLogin();
        Assert.False(Shown("windowSroryMode"));
        pDaily.OnClick_GetLoginReward();
        Assert.True(Shown("windowSroryMode"));
        Assert.False(Shown("windowSelectModeScene"));
    }

    [Fact]
    public void Help_SwapsWithTitleSwitchesAtlasSizeAndTabs()
    {
        StartMain();
        HelpUIController pHelp = Get<HelpUIController>();
        // Help hides the title and logo and sets the first atlas's pixel size to 0.5. Closing help
        // restores 1. The two tabs show one panel at a time.
        pHelp.OnClick_OpenHelpWin();
        Assert.True(Shown("m_WinHelp"));
        Assert.False(Shown("windowMain"));
        Assert.False(Shown("m_Logo"));
        Assert.Equal(0.5f, Get<UIAtlas>("m_Atlases[0]").pixelSize);
        pHelp.OnClick_OpenTips_Help();
        Assert.True(Shown("m_TipsPanel"));
        Assert.False(Shown("m_ZombiesPanel"));
        pHelp.OnClick_OpenZombies_Help();
        Assert.False(Shown("m_TipsPanel"));
        Assert.True(Shown("m_ZombiesPanel"));
        pHelp.OnClick_CloseHelpWin();
        Assert.False(Shown("m_WinHelp"));
        Assert.True(Shown("windowMain"));
        Assert.Equal(1f, Get<UIAtlas>("m_Atlases[0]").pixelSize);
    }
}
