/*
 * Drives the main menu through MainGameUIController. This covers start-up, with its time scale,
 * store check and saved window, and the play path that waits for the daily reward and then shows
 * mode select and ads. It also covers story and survival selection with their locks and star
 * totals, the shop, upgrade and currency windows, going back, the staff list, exit, links and the
 * settings panel. The checks read shown objects, label text, animator flags, the loaded scene name
 * and the sound controller's clips.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void Startup_SetsTimeScaleAsksStoreAndOpensTheSavedWindow()
    {
        // The time scale starts at 0 so the test shows that start-up sets it to 1. The unreachable
        // store makes the cannot-connect window appear.
        Time.timeScale = 0f;
        PGIAPManager.m_pIns.m_bStoreUnreachable = true;
        // The saved window number picks the first window: 2 is the shop, 3 upgrade and 1 story
        // mode. Each case needs a Reset and a fresh start.
        Data.m_nWhichWindow = 2;
        StartMain();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("m_CannotConnectToStoreWindow"));
        Assert.True(Shown("windowShop"));
        Assert.False(Shown("windowMain"));

        PlayerLoop.Reset("Main");
        Data.m_nWhichWindow = 3;
        StartMain();
        Assert.True(Shown("windowUpgade"));

        PlayerLoop.Reset("Main");
        Data.m_nWhichWindow = 1;
        StartMain();
        Assert.True(Shown("windowSroryMode"));
    }

    [Fact]
    public void Play_ShutsSettingsThenStopsUntilRewardClaimedThenShowsModeSelectAndAds()
    {
        StartMain();
        MainGameUIController pMain = Get<MainGameUIController>();
        // The settings panel is toggled and given 1.1 seconds before play is pressed.
        pMain.m_TweenPos.Toggle();
        PlayerLoop.Run(1.1f);
        // One level rated 2 gives 2 of 288 stars, where 288 is 96 levels at 3 stars each.
        Data.m_LevelRates[0] = 2;
        pMain.OnClick_PlayGame();
        Assert.False(Shown("windowMain"));
        Assert.False(Shown("m_Logo"));
        Assert.Equal("2/288", Text("m_StarDataLbl"));
        Assert.False(Shown("windowSelectModeScene"));

        // With the reward claimed, manual play shows mode select only on the next Step, once the
        // settings panel is at y 0.
        Data.m_bIsGot = true;
        Data.m_bIsGiftBought = true;
        pMain.OnClick_ManualPlayGame();
        Assert.False(Shown("windowSelectModeScene"));
        PlayerLoop.Step();
        Assert.Equal(0f, pMain.m_SetPanel.localPosition.y);
        Assert.True(Shown("windowSelectModeScene"));
        // With the gift owned, play shows no ad. Without the gift, the first play after still
        // shows none, and the next one shows the Chartboost cover until it closes.
        pMain.OnClick_PlayGame();
        Assert.False(Shown("BgCollider"));
        Data.m_bIsGiftBought = false;
        pMain.OnClick_PlayGame();
        Assert.False(Shown("BgCollider"));
        pMain.OnClick_PlayGame();
        Assert.True(Shown("BgCollider"));
        ChartboostSDK.Chartboost.close();
        Assert.False(Shown("BgCollider"));
    }

    [Fact]
    public void StoryMode_MarksFirstUnratedLevelAndShowsStarsOnUnlockedLevels()
    {
        Data.m_bIsGiftBought = true;
        MainGameUIController pMain = OpenModeSelect();
        // Level 1 is rated 3 and level 2 is rated 1, so the marker sits on the third button. The
        // fourth button shows the clock. Twenty opens check that the gift popup stays away once
        // the gift is owned.
        Data.m_LevelRates[0] = 3;
        Data.m_LevelRates[1] = 1;
        for (int i = 0; i < 20; ++i)
            pMain.Open_StoryModeWindow();
        Assert.False(Shown("windowSelectModeScene"));
        Assert.True(Shown("windowSroryMode"));
        Assert.Same(pMain.m_LevelButtons[2].transform, pMain.m_CurrentMaxLvl.parent);
        Assert.True(Shown("m_LevelButtons[0].m_Star_03"));
        Assert.True(Shown("m_LevelButtons[1].m_Star_01"));
        Assert.False(Shown("m_LevelButtons[1].m_Star_02"));
        Assert.False(Shown("m_LevelButtons[2].m_Clock"));
        Assert.True(Shown("m_LevelButtons[3].m_Clock"));
        Assert.False(Shown("m_MysteryGiftWindow"));
    }

    [Fact]
    public void StarTotalAndMarker_CountEveryStarAndStayOnTheLastLevelWhenAllAreRated()
    {
        Data.m_bIsGiftBought = true;
        // All 96 levels at 3 stars gives 288/288. With no unrated level left, the marker stays on
        // the last button, index 95.
        for (int i = 0; i < 96; ++i)
            Data.m_LevelRates[i] = 3;
        MainGameUIController pMain = OpenModeSelect();
        Assert.Equal("288/288", Text("m_StarDataLbl"));
        pMain.Open_StoryModeWindow();
        Assert.Same(pMain.m_LevelButtons[95].transform, pMain.m_CurrentMaxLvl.parent);
    }

    [Fact]
    public void StoryMode_PopsGiftSometimesForPlayerWithoutGift()
    {
        MainGameUIController pMain = OpenModeSelect();
        int nShown = 0;
        // The popup is random. Over 40 opens, with the window hidden before each, it must appear
        // at least once and miss at least once.
        for (int i = 0; i < 40; ++i)
        {
            Obj("m_MysteryGiftWindow").SetActive(false);
            pMain.Open_StoryModeWindow();
            nShown += Shown("m_MysteryGiftWindow") ? 1 : 0;
        }
        Assert.InRange(nShown, 1, 39);
    }

    [Fact]
    public void SelectLevel_RefusesLockedLevelElseLoadsGame()
    {
        MainGameUIController pMain = OpenModeSelect();
        // Survival is set first to show that picking a level clears it. Level 3 is refused with
        // the fail sound while index 1 has no stars, and the scene stays Main. Once index 1 is
        // rated, Game loads on the next Step with the banner off.
        Data.m_bIsSurvivalMode = true;
        pMain.OnClick_SelectLevel(3);
        PlayerLoop.Step();
        Assert.True(Playing("MainSceneSoundController", "Button_Fail"));
        Assert.Equal("Main", Application.loadedLevelName);

        Data.m_LevelRates[1] = 1;
        pMain.OnClick_SelectLevel(3);
        Assert.False(AdMobAndroid.m_bBannerShown);
        PlayerLoop.Step();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(3, Data.m_nCurrentSelectLevel);
        Assert.False(Data.m_bIsSurvivalMode);
    }

    [Fact]
    public void SurvivalMode_LockedUntilLevel24HasAStar()
    {
        MainGameUIController pMain = OpenModeSelect();
        // A star on index 22 does not unlock survival; a star on index 23, the 24th level, does.
        Data.m_LevelRates[22] = 3;
        pMain.OnClick_SelecetSurvivalMode();
        Assert.True(Shown("windowSurvivalModeLocked"));
        pMain.OnClick_CloseSurvivalLockedWindow();
        Assert.False(Shown("windowSurvivalModeLocked"));

        Data.m_LevelRates[23] = 1;
        pMain.OnClick_SelecetSurvivalMode();
        Assert.False(AdMobAndroid.m_bBannerShown);
        PlayerLoop.Step();
        Assert.True(Data.m_bIsSurvivalMode);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void ItemWindows_OpenOneAtATimeAndRefreshTheOtherNotices()
    {
        MainGameUIController pMain = OpenModeSelect();
        // Each item window closes the one before it. Each window hides its own red notice and
        // refreshes the other's count: the skill count is 3 in the shop, and the shop count is 2
        // in upgrade.
        pMain.OnClick_ShopBtn();
        Assert.True(Shown("windowShop"));
        Assert.False(Shown("windowSelectModeScene"));
        Assert.Equal("200", Text("m_CandyLbl"));
        Assert.Equal("x 100", Text("m_ItemCandyPrices[0]"));
        Assert.False(Shown("m_ShopBtnRedNotice"));
        Assert.Equal("3", Text("m_SkillRedData"));

        pMain.OnClick_UpgradeBtn();
        Assert.False(Shown("windowShop"));
        Assert.True(Shown("windowUpgade"));
        Assert.Equal("PumpKin Fence", Text("m_TitleLabel"));
        Assert.False(Shown("m_SkillRedNotice"));
        Assert.True(Shown("m_ShopBtnRedNotice"));
        Assert.Equal("2", Text("m_ShopBtnRedData"));

        pMain.OnClick_OpenCurrencyWindow();
        Assert.False(Shown("windowUpgade"));
        Assert.True(Shown("windowCurrencyShop"));
        Assert.Equal("x 200", Text("m_CandyLbl"));
        Assert.Equal("x 0", Text("m_GemLbl"));
    }

    [Fact]
    public void ReturnBack_GoesToModeSelectThenTitle()
    {
        MainGameUIController pMain = OpenModeSelect();
        pMain.OnClick_ShopBtn();
        // Going back from the shop with 0 candies shows mode select with the skill notice still
        // hidden. A second back returns to the title and restarts the logo.
        Data.m_nCandyNums = 0;
        pMain.OnClick_ReturnBack();
        Assert.False(Shown("windowShop"));
        Assert.True(Shown("windowSelectModeScene"));
        Assert.True(Shown("treasureButton"));
        Assert.False(Shown("m_SkillRedNotice"));
        pMain.OnClick_ReturnBack();
        Assert.False(Shown("windowSelectSceneBG"));
        Assert.True(Shown("windowMain"));
        Assert.True(Get<Animator>("m_Logo").GetBool("run"));
    }

    [Fact]
    public void Staff_ShowAndHideSwapWithTitle()
    {
        StartMain();
        MainGameUIController pMain = Get<MainGameUIController>();
        // The staff list and the title window swap places, and each direction sets its own
        // animator flag.
        pMain.OnClick_ShowStaff();
        Assert.True(Shown("m_StaffList"));
        Assert.False(Shown("windowMain"));
        Assert.True(Get<Animator>("m_StaffList").GetBool("show"));
        pMain.OnClick_HideStaff();
        Assert.False(Shown("m_StaffList"));
        Assert.True(Shown("windowMain"));
        Assert.True(Get<Animator>("m_StaffList").GetBool("hide"));
    }

    [Fact]
    public void Exit_EscapeShowsWindowCancelHidesExitQuits()
    {
        StartMain();
        // Escape takes effect on the next Step, showing the exit window and hiding the reminder.
        // Cancel swaps them back, and exit sets HasQuit.
        PlayerLoop.PressKey(KeyCode.Escape);
        PlayerLoop.Step();
        Assert.True(Shown("m_WinExit"));
        Assert.False(Shown("m_Reminder"));
        MainGameUIController pMain = Get<MainGameUIController>();
        pMain.OnClick_Cancel();
        Assert.False(Shown("m_WinExit"));
        Assert.True(Shown("m_Reminder"));
        pMain.OnClick_Exit();
        Assert.True(PlayerLoop.HasQuit);
    }

    [Fact]
    public void AdsAndLinks_MoreAppsBlocksMenuTopAdsOpensStore()
    {
        StartMain();
        MainGameUIController pMain = Get<MainGameUIController>();
        pMain.OnClick_MoreGame();
        Assert.True(Shown("BgCollider"));
        ChartboostSDK.Chartboost.close();
        Assert.False(Shown("BgCollider"));

        // TopAds runs with its output captured. The single logged line must be an OpenURL to a
        // Play Store details page whose id has three dotted parts.
        Assert.Matches(@"^OpenURL: https://play\.google\.com/store/apps/details\?id=\w+\.\w+\.\w+\r?\n$", Logged(pMain.OnClick_TopAds));
    }

    [Fact]
    public void SettingsPanel_ButtonsFollowHeightAndRedLineFollowsSound()
    {
        StartMain();
        MainGameUIController pMain = Get<MainGameUIController>();
        Assert.False(Shown("m_Btns[0]"));
        // Hiding the panel puts it at y 0 with the buttons hidden. After a recover and a toggle,
        // 0.2 seconds is enough to show the third button with the background 210 high. Hiding sets
        // the tween duration to 0, and recovering restores 0.1.
        pMain.HideSetPanel();
        PlayerLoop.Step();
        Assert.Equal(0f, pMain.m_SetPanel.localPosition.y);
        pMain.RecoverTweenPosDuration();
        pMain.m_TweenPos.Toggle();
        PlayerLoop.Run(0.2f);
        Assert.True(Shown("m_Btns[2]"));
        Assert.Equal(210, Get<UISprite>("m_BG").height);
        pMain.HideSetPanel();
        Assert.Equal(0f, pMain.m_TweenPos.duration);
        PlayerLoop.Step();
        Assert.False(Shown("m_Btns[0]"));
        pMain.RecoverTweenPosDuration();
        Assert.Equal(0.1f, pMain.m_TweenPos.duration);

        // When the volume cannot change, the red line over the volume switch is shown.
        Data.m_bCanChangeVolume = false;
        pMain.RefreshVolumeSwitchState();
        Assert.True(Shown("m_RedLineWithVolumeSwitch"));
    }

    [Fact]
    public void ClickSounds_PlayClickAndFail()
    {
        StartMain();
        MainGameUIController pMain = Get<MainGameUIController>();
        pMain.OnClick_SoundBtnClick();
        pMain.OnClick_SoundBtnClickFail();
        Assert.True(Playing("MainSceneSoundController", "Button_Click"));
        Assert.True(Playing("MainSceneSoundController", "Button_Fail"));
    }
}
