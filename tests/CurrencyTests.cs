/*
 * Drives the currency store through CurrencyUIController after opening it from the main menu.
 * Purchases are refused until Paid sets PGIAPManager's answer to paid, so most tests check the
 * refused path first and the paid path after. The checks read back a freshly built
 * GameRunningData, the count and reminder labels, and which reminder, fail, processing or restore
 * windows are shown. The tests that hook PGIAPManager events remove the handler in a finally
 * block, so a failing call does not leave the spy attached for later tests.
 */
using UnityEngine;
using Xunit;
using static CurrencyUIController.BUY_ITEM_TYPE;

public class CurrencyTests : SceneTest
{
    /// <summary>
    /// Starts the Main scene and opens the currency window through the menu controller, so the
    /// store is set up as it is for a player tapping that button. Every test in this class begins
    /// with it.
    /// </summary>
    static CurrencyUIController Store()
    {
        StartMain();
        Get<MainGameUIController>().OnClick_OpenCurrencyWindow();
        return Get<CurrencyUIController>();
    }

    /// <summary>
    /// Until this is called, a purchase is refused. That lets a test check the fail window before
    /// it checks the paid grant.
    /// </summary>
    static void Paid() { PGIAPManager.m_pIns.m_bAnswerPaid = true; }

    [Fact]
    public void BuyCandyAndGemItem_PaidGrantsPackRefusedShowsFail()
    {
        CurrencyUIController pStore = Store();
        pStore.OnClick_BuyCandyItem(2);
        Assert.True(Shown("m_ReminderFailWindow"));
        Assert.Equal(0, Data.m_nCandyNums);
        Paid();
        pStore.OnClick_BuyCandyItem(2);
        pStore.OnClick_BuyGemItem(3);
        // Candy pack 2 gives 1800 and gem pack 3 gives 35. A newly built GameRunningData still
        // holds both, so the counts were saved and not only kept on the live instance.
        GameRunningData pSaved = new GameRunningData();
        Assert.Equal(1800, pSaved.m_nCandyNums);
        Assert.Equal(35, pSaved.m_nGemNums);
        Assert.Equal("x 1800", Text("m_CandyNum"));
        Assert.Equal("x 35", Text("m_GemNum"));
        Assert.True(Shown("m_ReminderWindow"));
        Assert.Contains("35 gems", Text("m_ReminderLbl"));
    }

    [Fact]
    public void BuyGift_MysteryGiftFirstThenSpecialGift()
    {
        CurrencyUIController pStore = Store();
        pStore.Show_MysteryGiftWindow();
        Assert.True(Shown("m_MysteryGiftWindow"));
        pStore.OnClick_Cancel();
        Assert.False(Shown("m_MysteryGiftWindow"));
        pStore.Show_MysteryGiftWindow();
        // Buying the mystery gift while purchases are refused closes its window, shows the fail
        // window and leaves the gift unowned.
        pStore.OnClick_Buy_MysteryGift();
        Assert.False(Shown("m_MysteryGiftWindow"));
        Assert.True(Shown("m_ReminderFailWindow"));
        Assert.False(Data.m_bIsGiftBought);
        Paid();
        // After the first paid buy the gift is owned and gives 1500 candies and 15 gems. The
        // special sprite replaces the mystery one, the price reads $4.99 and the banner stays off.
        pStore.OnClick_BuyGift();
        GameRunningData pSaved = new GameRunningData();
        Assert.True(pSaved.m_bIsGiftBought);
        Assert.Equal(1500, pSaved.m_nCandyNums);
        Assert.Equal(15, pSaved.m_nGemNums);
        Assert.True(Shown("m_SpecialSprite"));
        Assert.False(Shown("m_MysterySprite"));
        Assert.Equal("$4.99", Text("m_CurrentPrice_Gift"));
        Assert.False(AdMobAndroid.m_bBannerShown);
        // A second buy of the now special gift adds 3000 candies and 30 gems: 1500 + 3000 = 4500
        // and 15 + 30 = 45.
        pStore.OnClick_BuyGift();
        Assert.Equal(4500, new GameRunningData().m_nCandyNums);
        Assert.Equal("x 45", Text("m_GemNum"));
        Assert.Contains("3000", Text("m_ReminderLbl"));

        // The next start reads the gift back: no banner, the special gift on the first open.
        PlayerLoop.Reset("Main");
        GameRunningData.m_pInstance = new GameRunningData();
        Store();
        Assert.True(Shown("m_SpecialSprite"));
        Assert.False(AdMobAndroid.m_bBannerShown);
    }

    [Fact]
    public void Restore_NothingWhenOwnedElseProcessingThenGrantsGift()
    {
        bool bProcessing = false;
        // The spy records whether the processing window is up when the restore result is raised.
        // By the time OnClick_Restore returns, that window is closed again.
        EventResult kSpy = s => bProcessing = Shown("m_ProcessingWindow");
        PGIAPManager.OnRestoreFinished += kSpy;
        CurrencyUIController pStore = Store();
        try
        {
            pStore.OnClick_Restore();
            Assert.True(bProcessing);
            Assert.True(Shown("m_NothingRestoreWindow"));
            Assert.False(Data.m_bIsGiftBought);
            pStore.OnClick_CloseReminderWindow();
            Paid();
            // With the answer set to paid, restore grants the gift: it is owned, 1500 candies are
            // added, and the special sprite and the reminder are shown.
            pStore.OnClick_Restore();
        }
        finally
        {
            PGIAPManager.OnRestoreFinished -= kSpy;
        }
        Assert.False(AdMobAndroid.m_bBannerShown);
        Assert.False(Shown("m_ProcessingWindow"));
        Assert.False(Shown("m_NothingRestoreWindow"));
        GameRunningData pSaved = new GameRunningData();
        Assert.True(pSaved.m_bIsGiftBought);
        Assert.Equal(1500, pSaved.m_nCandyNums);
        Assert.True(Shown("m_SpecialSprite"));
        Assert.True(Shown("m_ReminderWindow"));
        // A restore once the gift is owned finds nothing, and the candies stay at 1500 instead of
        // being granted a second time.
        pStore.OnClick_Restore();
        Assert.True(Shown("m_NothingRestoreWindow"));
        Assert.Equal(1500, Data.m_nCandyNums);
    }

    [Fact]
    public void RecommendItemWin_ShowsCoveringPackAndBuysIt()
    {
        CurrencyUIController pStore = Store();
        // Needing 600 candies, the smallest pack that covers the need is 1800, offered for $2.99.
        pStore.OpenRecommendItemWin(CANDY, 600);
        Assert.True(Shown("m_RecommendItemWin"));
        Assert.Equal("NOT ENOUGH CANDIES!", Text("m_RecommendTitleLbl"));
        Assert.EndsWith("Buy 1800 more for $2.99.", Text("m_RecommendContentLbl"));
        pStore.OnClick_CloseRecommendWin();
        Assert.False(Shown("m_RecommendItemWin"));
        pStore.OpenRecommendItemWin(CANDY, 600);
        pStore.OnClick_BuyRecommendItem();
        Assert.True(Shown("m_ReminderFailWindow"));
        Assert.False(Shown("m_RecommendItemWin"));
        Paid();
        pStore.OpenRecommendItemWin(CANDY, 600);
        pStore.OnClick_BuyRecommendItem();
        Assert.Equal(1800, Data.m_nCandyNums);
    }

    [Fact]
    public void RecommendItem_SmallestCoveringPackElseLargestRoundTrips()
    {
        CurrencyUIController pStore = Store();
        Paid();
        // Each case is (type, need, candies, gems): the smallest pack covering the need, else the
        // largest. For candies, 500 is met by 500, 501 moves up to 1800, and 9999 exceeds every
        // pack so 3500 is offered. For gems, 1 gives 5, 6 gives 18 and 99 gives 35. The label
        // number is candies plus gems because one of them is 0.
        var kCases = new (CurrencyUIController.BUY_ITEM_TYPE, int, int, int)[] {
            (CANDY, 500, 500, 0), (CANDY, 501, 1800, 0), (CANDY, 9999, 3500, 0), (GEM, 1, 0, 5), (GEM, 6, 0, 18), (GEM, 99, 0, 35) };
        foreach ((CurrencyUIController.BUY_ITEM_TYPE kType, int kNeed, int kCandies, int kGems) in kCases)
        {
            // The counts are read before each buy, because they grow across cases; the checks
            // compare the difference.
            int nCandies = Data.m_nCandyNums, nGems = Data.m_nGemNums;
            pStore.OpenRecommendItemWin(kType, kNeed);
            Assert.Contains("Buy " + (kCandies + kGems) + " more", Text("m_RecommendContentLbl"));
            pStore.OnClick_BuyRecommendItem();
            Assert.Equal(kCandies, Data.m_nCandyNums - nCandies);
            Assert.Equal(kGems, Data.m_nGemNums - nGems);
        }
    }

    [Fact]
    public void BuyItem_PackFourBuysNothingPaidOrRefused()
    {
        CurrencyUIController pStore = Store();
        // Index 4 names no pack. Whether purchases are refused or paid, it opens no window and
        // adds nothing.
        pStore.OnClick_BuyCandyItem(4);
        pStore.OnClick_BuyGemItem(4);
        Assert.False(Shown("m_ReminderFailWindow"));
        Paid();
        pStore.OnClick_BuyCandyItem(4);
        pStore.OnClick_BuyGemItem(4);
        Assert.False(Shown("m_ReminderWindow"));
        Assert.Equal(0, Data.m_nCandyNums + Data.m_nGemNums);
    }

    [Fact]
    public void BillingCallbacks_StatusWindowsAndCloseReminderClosesAll()
    {
        CurrencyUIController pStore = Store();
        bool bProcessing = false;
        EventResultWithPayItemResult kSpy = (p, b) => bProcessing = Shown("m_ProcessingWindow");
        PGIAPManager.OnBillingStart += kSpy;
        try
        {
            // The spy catches the processing window while billing runs. The window is gone again
            // once the buy returns.
            pStore.OnClick_BuyGemItem(1);
        }
        finally
        {
            PGIAPManager.OnBillingStart -= kSpy;
        }
        Assert.True(bProcessing);
        Assert.False(Shown("m_ProcessingWindow"));
        // The restore callback takes its result as text: "True" leaves the nothing-to-restore
        // window shut, and "False" opens it.
        pStore.CallBack_RestoreResult("True");
        Assert.False(Shown("m_NothingRestoreWindow"));
        pStore.CallBack_RestoreResult("False");
        Assert.True(Shown("m_NothingRestoreWindow"));
        // With the store unreachable, a buy opens the cannot-connect window. The loop below then
        // checks that closing the reminder shut all five listed windows after the callbacks that
        // follow.
        PGIAPManager.m_pIns.m_bStoreUnreachable = true;
        pStore.OnClick_BuyCandyItem(1);
        Assert.True(Shown("m_CannotConnectToStoreWindow"));
        pStore.CallBack_BillingStart(new PayItem(3), false);
        pStore.CallBack_ReminderTapJoyWindow(1);
        pStore.OnClick_CloseReminderWindow();
        foreach (string kName in new[] { "m_ReminderWindow", "m_ReminderFailWindow", "m_ProcessingWindow", "m_NothingRestoreWindow", "m_CannotConnectToStoreWindow" })
            Assert.False(Shown(kName));
    }

    [Fact]
    public void TapJoyAward_GrantsCandiesAndShowsReminder()
    {
        Store();
        // An offer-wall award of 250 is added to the saved candies, updates the label and opens a
        // reminder that starts with Tapjoy.
        TapjoyManager.OfferWallAward(250);
        Assert.Equal(250, new GameRunningData().m_nCandyNums);
        Assert.Equal("x 250", Text("m_CandyNum"));
        Assert.True(Shown("m_ReminderWindow"));
        Assert.StartsWith("Tapjoy:", Text("m_ReminderLbl"));
    }

    [Fact]
    public void MoreGames_CoversMenuUntilChartboostCloses()
    {
        // The background collider covers the menu while the Chartboost view is open and is hidden
        // once that view closes.
        Store().OnClick_MoreGames();
        Assert.True(Shown("BgCollider"));
        ChartboostSDK.Chartboost.close();
        Assert.False(Shown("BgCollider"));
    }
}
