/*
 * Drives the shop and upgrade screens of the built Main scene through their public handlers, then
 * checks labels, window visibility, sounds and the saved profile. Each test starts from the empty
 * profile that the base class sets up. It writes currencies and levels straight into the shared
 * GameRunningData instance, calls a handler and reads the result. Where a test checks that a
 * change was saved, it builds a fresh GameRunningData, which reads back what the handler wrote
 * instead of the live instance. Two tests start the Game scene to show that the static count
 * delegates still answer there.
 */
using UnityEngine;
using Xunit;

public class ShopUpgradeTests : SceneTest
{
    [Fact]
    public void InitItemUIInfo_ShowsCountsPricesAndCurrency()
    {
        StartMain();
        // Label object names mirror the data field and index they show: item 2 gets a count of 4,
        // and its gem price is expected to read 5.
        Data.m_ItemNums[2] = 4;
        Data.m_nGemNums = 7;
        Get<ShopUIController>().MSG_InitItemUIInfo();
        Assert.Equal("4", Text("m_ItemNums[2]"));
        Assert.Equal("x 5", Text("m_ItemGemPrices[2]"));
        Assert.Equal("x 7", Get<ShopUIController>().m_Currency[1].text);
    }

    [Fact]
    public void BuyItem_PaysAddsAndSavesElseRecommendsTheShortfall()
    {
        StartMain();
        ShopUIController pShop = Get<ShopUIController>();
        Data.m_nCandyNums = 100;
        // With exactly 100 candies the bomb purchase leaves 0, so the expected bomb price is 100
        // candies.
        pShop.OnClick_BuyItem(ITEM_TYPE.ITEM_BOMB);
        Assert.Equal(0, Data.m_nCandyNums);
        Assert.Equal("1", Text("m_ItemNums[0]"));
        // A new GameRunningData reads the profile back, so this shows the count was saved and not
        // only set in memory.
        Assert.Equal(1, new GameRunningData().m_ItemNums[0]);

        // With 0 candies left the purchase is refused: the count stays at 1, the recommend window
        // opens with a 100-candy shortfall, and the fail sound plays.
        pShop.OnClick_BuyItem(ITEM_TYPE.ITEM_BOMB);
        Assert.Equal(1, Data.m_ItemNums[0]);
        Assert.True(Shown("m_RecommendItemWin"));
        Assert.StartsWith("You need 100 more candies", Text("m_RecommendContentLbl"));
        Assert.True(Playing("MainSceneSoundController", "Button_Fail"));

        Data.m_nCandyNums = 1000;
        Data.m_nGemNums = 2;
        // Plenty of candies do not buy an item priced in gems: holding 2 and being 3 short means
        // an expected price of 5 gems.
        pShop.OnClick_BuyItem(ITEM_TYPE.ITEM_ALCHEMY);
        Assert.Equal("NOT ENOUGH GEMS!", Text("m_RecommendTitleLbl"));
        Assert.StartsWith("You need 3 more gems", Text("m_RecommendContentLbl"));
    }

    [Fact]
    public void CanBuyItemTypeCount_CountsAffordableItemsAndReachesTheGameScene()
    {
        StartGame();
        Data.m_nCandyNums = 150;
        // The delegate is static and is read while Game is loaded; 150 candies cover two item
        // kinds, and 5 gems then add a third.
        Assert.Equal(2, GameUIController.delegate_GetShopRedNoticCount());
        Data.m_nGemNums = 5;
        Assert.Equal(3, GameUIController.delegate_GetShopRedNoticCount());
    }

    [Fact]
    public void SkillBtn_ShowsFrameTitleDescriptionRequirementAndPrice()
    {
        StartMain();
        UpgradeUIController pUpgrade = Get<UpgradeUIController>();
        // Fence 1 at level 4 meets the requirement named for fence 2, shown in the first colour;
        // fence 2 at level 1 matches the "Lv.1" title, with a candy price of 800.
        Data.m_CurrentFenceLevels[0] = 4;
        Data.m_CurrentFenceLevels[1] = 1;
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 2);
        // The selection frame moves onto the clicked button, which is index 1 for the second
        // fence.
        Assert.Equal(pUpgrade.m_FenceUpgradeSprite[1].transform.position, pUpgrade.m_SelectedFrameSprite.transform.position);
        Assert.Equal("Spiked Fence Lv.1", Text("m_TitleLabel"));
        Assert.Equal("Increase 30HP\nKnockback 2 zombies", Text("m_ContentLabel"));
        Assert.Equal("PumpKin Fence level 4", Text("m_RequirementLabel"));
        Assert.Equal(new Color(0x53 / 255f, 1f, 0x33 / 255f), Get<UILabel>("m_RequirementLabel").color);
        Assert.True(Shown("m_LeftCandySprite"));
        Assert.Equal("X 800", Text("m_LeftLabel"));

        // The third fence is expected in the second requirement colour with a gem price; a buff
        // skill with no requirement shows "N/A" in white.
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 3);
        Assert.Equal(new Color(1f, 0x2a / 255f, 0x06 / 255f), Get<UILabel>("m_RequirementLabel").color);
        Assert.True(Shown("m_LeftGemSprite"));
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_BUFF, 1);
        Assert.Equal("N/A", Text("m_RequirementLabel"));
        Assert.Equal(Color.white, Get<UILabel>("m_RequirementLabel").color);
    }

    [Fact]
    public void UpgradeBtn_RefusesMaxUnmetRequirementAndShortCurrencyWithTheirWindows()
    {
        StartMain();
        UpgradeUIController pUpgrade = Get<UpgradeUIController>();
        // The test expects lightning 1 at level 5 to open the max window and no purchase.
        Data.m_CurrentLightningLevels[0] = 5;
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 1);
        pUpgrade.OnClick_UpgradeBtn();
        Assert.True(Shown("windowUpgradeMax"));
        pUpgrade.OnClick_CloseLevelMaxWindow();
        Assert.False(Shown("windowUpgradeMax"));

        // Buff 2 is clicked while buff 1 is still at level 0, and the requirement window opens.
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_BUFF, 2);
        pUpgrade.OnClick_UpgradeBtn();
        Assert.True(Shown("windowLevelNoSatis"));
        pUpgrade.OnClick_CloseNoLevelSatisWindow();
        Assert.False(Shown("windowLevelNoSatis"));

        // On an empty profile, fence 1 is 100 candies short, so the candy recommend window opens.
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 1);
        pUpgrade.OnClick_UpgradeBtn();
        Assert.Equal("NOT ENOUGH CANDIES!", Text("m_RecommendTitleLbl"));
        Assert.StartsWith("You need 100 more candies", Text("m_RecommendContentLbl"));

        // With lightning 2 at level 4 and 4 gems held, being 6 short means lightning 3 should cost
        // 10 gems; after any refusal the info window stays closed.
        Data.m_CurrentLightningLevels[1] = 4;
        Data.m_nGemNums = 4;
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 3);
        pUpgrade.OnClick_UpgradeBtn();
        Assert.StartsWith("You need 6 more gems", Text("m_RecommendContentLbl"));
        Assert.False(Shown("windowLevelUpgradeInfo"));
    }

    [Fact]
    public void UpgradeOk_RaisesLevelPaysTheCheckedPriceEquipsSavesAndShowsSuccess()
    {
        StartMain();
        UpgradeUIController pUpgrade = Get<UpgradeUIController>();
        // With 950 candies and buff 1 at level 4, buff 2 can be upgraded, which lights red notice
        // 7 before anything is clicked.
        Data.m_nCandyNums = 950;
        Data.m_CurrentBuffLevels[0] = 4;
        pUpgrade.MSG_InitFirst();
        Assert.True(pUpgrade.m_RedNotice[7].activeSelf);
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_BUFF, 2);
        pUpgrade.OnClick_UpgradeBtn();
        Assert.True(Shown("windowLevelUpgradeInfo"));
        Assert.Contains("2%", Text("m_SkillInfoContent"));
        // Confirming pays 800 candies (950 down to 150) and raises buff 2 to level 1. It also
        // gives its button the normal shader and equips it, with the marker 0.09 up and right of
        // the button.
        pUpgrade.OnClick_UpgradeOk();
        Assert.Equal(1, Data.m_CurrentBuffLevels[1]);
        Assert.Equal(150, Data.m_nCandyNums);
        Assert.Equal("1", pUpgrade.m_BuffLvLabel[1].text);
        Assert.Equal("NormalShader", pUpgrade.m_BuffUpgradeBtns[1].shader.name);
        Assert.Equal(pUpgrade.m_BuffUpgradeBtns[1].transform.position + new Vector3(0.09f, 0.09f, 0f), pUpgrade.m_BuffEquipSprite.transform.position);
        Assert.Equal("Candy Heaven Lv.1", Text("m_TitleLabel"));
        Assert.False(Shown("windowLevelUpgradeInfo"));
        Assert.True(Shown("windowUpgradeSuccess"));
        // The saved profile holds both the new level and the equipped buff type; with 150 candies
        // left, notice 7 is off.
        GameRunningData pSaved = new GameRunningData();
        Assert.Equal(1, pSaved.m_CurrentBuffLevels[1]);
        Assert.Equal(BUFF_TYPE.BUFF_CANDY, pSaved.m_CurrentBuffType);
        Assert.False(pUpgrade.m_RedNotice[7].activeSelf);
        pUpgrade.OnClick_CloseUpgradeSuccessWindow();
        Assert.False(Shown("windowUpgradeSuccess"));
        // Reopening the info window and closing it with its own button leaves it hidden.
        pUpgrade.OnClick_UpgradeBtn();
        pUpgrade.OnClick_CloseUpgradeInfo();
        Assert.False(Shown("windowLevelUpgradeInfo"));
    }

    [Fact]
    public void EquipSkill_EquipsUnlockedSkillAndRefusesLockedOne()
    {
        StartMain();
        UpgradeUIController pUpgrade = Get<UpgradeUIController>();
        // Lightning 2 at level 2 can be equipped, as the saved type and the marker offset confirm.
        // Lightning 3 is still locked, so it is refused with the fail sound and the type does not
        // change.
        Data.m_CurrentLightningLevels[1] = 2;
        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 2);
        pUpgrade.OnClick_EquipSkill();
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_PULSE, new GameRunningData().m_CurrentLightningType);
        Assert.Equal(pUpgrade.m_LightningUpgradeBtns[1].transform.position + new Vector3(0.09f, 0.09f, 0f), pUpgrade.m_LightningEquipSprite.transform.position);

        pUpgrade.OnClick_SkillBtn(SKILL_TYPE.SKILL_LIGHTNING, 3);
        pUpgrade.OnClick_EquipSkill();
        Assert.Equal(LIGHTNING_TYPE.LIGHTNING_PULSE, Data.m_CurrentLightningType);
        Assert.True(Playing("MainSceneSoundController", "Button_Fail"));
    }

    [Fact]
    public void InitFirst_SetsLabelsMarkersSpritesLinesNoticesAndFrames()
    {
        // MSG_InitUIInfo runs before MSG_InitFirst, so the labels, markers and shaders all reflect
        // the levels, the iron type and the 1000 candies set above.
        StartMain();
        UpgradeUIController pUpgrade = Get<UpgradeUIController>();
        Data.m_CurrentFenceLevels[0] = 5;
        Data.m_CurrentFenceLevels[1] = 4;
        Data.m_CurrentLightningLevels[0] = 1;
        Data.m_CurrentFenceType = FENCE_TYPE.FENCE_IRON;
        Data.m_nCandyNums = 1000;
        pUpgrade.MSG_InitUIInfo();
        pUpgrade.MSG_InitFirst();
        // Fence 2's label reads 4, the fence 3 label object is hidden and its sprite is grey, and
        // the equip marker sits on fence 2 for the iron type.
        Assert.Equal("4", pUpgrade.m_FenceLvLable[1].text);
        Assert.False(pUpgrade.m_FenceLbl[2].activeSelf);
        Assert.Equal("x 1000", pUpgrade.m_TotalCurrency[0].text);
        Assert.Equal(pUpgrade.m_FenceUpgradeSprite[1].transform.position + new Vector3(0.09f, 0.09f, 0f), pUpgrade.m_FenceEquipSprite.transform.position);
        Assert.Equal("GrayShader", pUpgrade.m_FenceUpgradeSprite[2].shader.name);
        Assert.Equal("NormalShader", pUpgrade.m_LineColumn_01[1].shader.name);
        Assert.Equal("GrayShader", pUpgrade.m_LineColumn_02[0].shader.name);
        // The notices for fence 1 (level 5) and fence 2 stay off while notice 3 is lit; frames 1
        // and 2 shine, and frames 0 and 4 do not.
        Assert.False(pUpgrade.m_RedNotice[0].activeSelf);
        Assert.False(pUpgrade.m_RedNotice[1].activeSelf);
        Assert.True(pUpgrade.m_RedNotice[3].activeSelf);
        Assert.False(pUpgrade.m_BgShinningFrame[0].activeSelf);
        Assert.True(pUpgrade.m_BgShinningFrame[1].activeSelf);
        Assert.True(pUpgrade.m_BgShinningFrame[2].activeSelf);
        Assert.False(pUpgrade.m_BgShinningFrame[4].activeSelf);
    }

    [Fact]
    public void SkillCanUpgradeNums_CountsCapRequirementAndCurrencyAndReachesTheGameScene()
    {
        StartGame();
        // An empty profile allows no upgrade; with large currency and the levels below, four
        // skills are expected to be upgradable.
        Assert.Equal(0, GameUIController.delegate_canUpgrade());
        Data.m_nCandyNums = 100000;
        Data.m_nGemNums = 1000;
        Data.m_CurrentFenceLevels[0] = 5;
        Data.m_CurrentFenceLevels[1] = 3;
        Data.m_CurrentLightningLevels[0] = 4;
        Assert.Equal(4, GameUIController.delegate_canUpgrade());
    }
}
