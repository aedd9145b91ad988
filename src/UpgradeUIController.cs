/*
 * Drives a skill-upgrade screen for three skill types (fence, lightning, buff), each with three
 * groups that are 1-based in the UI and 0-based in the level arrays of the GameRunningData
 * singleton. MSG_InitFirst selects fence group 1, places the equip markers and paints every slot.
 * OnClick_SkillBtn stores the selected type and group and fills the title, description,
 * requirement and price. OnClick_UpgradeBtn checks max level, the previous group's level and
 * currency before opening a confirmation window, and OnClick_UpgradeOk then raises the level,
 * charges currency, repaints, saves and shows a success window. ShowTitleInfo caches the selected
 * skill's level, and the later steps read that cached value, so it must run first after any
 * selection or level change.
 */
using UnityEngine;

public class UpgradeUIController : MonoBehaviour
{
	// for upgradeItem
	public GameObject windowUpgradeMax;
	public GameObject windowLevelNoSatis;
	public GameObject windowLevelUpgradeInfo;
	public GameObject windowUpgradeSuccess;
	/// <summary>
	/// Button sprites, one per group, indexed group-1; the lightning and buff arrays follow the
	/// same layout, and their positions are where the selection frame and equip markers get moved.
	/// </summary>
	public UI2DSprite[] m_FenceUpgradeSprite;
	public UI2DSprite[] m_LightningUpgradeBtns;
	public UI2DSprite[] m_BuffUpgradeBtns;
	
	public UILabel[] m_FenceLvLable;
	public UILabel[] m_LightningLvLable;
	public UILabel[] m_BuffLvLabel;
	
	public GameObject[] m_FenceLbl;
	public GameObject[] m_LightningLbl;
	public GameObject[] m_BuffLbl;
	
	/// <summary>
	/// Nine entries each, laid out as fence 0-2, lightning 3-5 and buff 6-8, with the group index
	/// added to the skill's base.
	/// </summary>
	public GameObject[] m_RedNotice;
	public GameObject[] m_BgShinningFrame;
	
	/// <summary>
	/// Display names indexed by group-1; ShowRequirement also uses them to name the previous group.
	/// </summary>
	private string[] FENCE_NAMES = {"PumpKin Fence", "Spiked Fence", "Dragon's Fence"};
	private string[] LIGHTNING_NAMES = {"Lightning", "Lightning Impulse", "Thunder Storm"};
	private string[] BUFF_NAMES = {"Bombers' Camp", "Candy Heaven", "Gem World"};
	/// <summary>
	/// Indexed by skill level, so levels 1 to 5 each get a word and index 0 stays blank; level-0
	/// text is written separately.
	/// </summary>
	private string[] TIMES_NAMES = {"", "Once", "Once", "Once", "Once", "Twice"};
	
	/// <summary>
	/// Holds the same names as the three arrays above, as one row per skill type, so a row can be
	/// picked by the integer value of the skill type.
	/// </summary>
	private string[, ] SKILL_NAMES = new string[, ]{{"PumpKin Fence", "Spiked Fence", "Dragon's Fence"}, 
		{"Lightning", "Lightning Impulse", "Thunder Storm"}, 
		{"Bombers' Camp", "Candy Heaven", "Gem World"}};
	
	/// <summary>
	/// Index 0 shows candy and index 1 shows gems; both arrays get the same values in
	/// RefreshLevelLabelInfo.
	/// </summary>
	public UILabel[] m_Currency;
	public UILabel[] m_TotalCurrency;
	
	private string m_CurrenyPreX = "x ";
	
	/// <summary>
	/// Bar lines for fence, lightning and buff in that order, three per skill, lit against
	/// m_LineStateLevels.
	/// </summary>
	public UI2DSprite[] m_LineColumn_01;
	public UI2DSprite[] m_LineColumn_02;
	public UI2DSprite[] m_LineColumn_03;
	
	/// <summary>
	/// Moved onto the selected button's position by ShowSelectedState.
	/// </summary>
	public GameObject m_SelectedFrameSprite;
	
	public UILabel m_TitleLabel;
	public UILabel m_ContentLabel;
	public UILabel m_RequirementLabel;
	
	/// <summary>
	/// Price display: one currency shows in the left slot, and when both are needed candy stays
	/// left and gems go right.
	/// </summary>
	public GameObject m_LeftCandySprite;
	public GameObject m_LeftGemSprite;
	public GameObject m_RightSprite;
	public GameObject m_PriceLbl;
	public UILabel m_LeftLabel;
	public UILabel m_RightLabel;
	
	/// <summary>
	/// Current selection; the group is 1-based, so every array access subtracts one.
	/// </summary>
	private SKILL_TYPE m_CurrentSelectedSkillType;
	private int m_nCurrentSelectedSkillGroup;
	/// <summary>
	/// Level of the selected skill, written only by ShowTitleInfo and read by the content, price,
	/// upgrade and equip code.
	/// </summary>
	private int m_nCurrentSkillLevel;
	
	public UILabel m_SkillInfoTitle;
	public UILabel m_SkillInfoContent;
	
	// success
	public UILabel m_SkillSuccessInfoContent;
	public UILabel m_SkillSuccessLbl;
	
	private int[] m_SkillRequirements = new int[]{ 0, 4, 4 }; // required level of the previous skill
	private int[] m_LineStateLevels = new int[]{ 4, 4, 5 }; // the levels for bar lines to light
	
	public GameObject m_FenceEquipSprite;
	public GameObject m_LightningEquipSprite;
	public GameObject m_BuffEquipSprite;
	
	//=================常量Color变量===========
	Color m_RequirementOkColor = new Color (0x53 / 255.0f, 0xff / 255.0f, 0x33 / 255.0f);
	/// <summary>
	/// ShowRequirement colors its label with m_RequirementOkColor when the previous group meets the
	/// required level, otherwise with this one.
	/// </summary>
	Color m_RequirementNoOkColor = new Color (0xff / 255.0f, 0x2a / 255.0f, 0x06 / 255.0f);
	
	//=================替换为灰色的材质球和替换回正常的材质球==============
	public Shader GrayShader;
	/// <summary>
	/// Locked slots and unlit bar lines get GrayShader; unlocked ones get this one.
	/// </summary>
	public Shader NormalShader;
	
	// in-APP transfer window
	public delegate void Delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE kItemType, int kNeedNum);
	/// <summary>
	/// Static hook that other code sets; it receives the currency type and the shortfall when an
	/// upgrade cannot be paid for, and nothing is called while it is null.
	/// </summary>
	public static Delegate_OpenRecommendWin delegate_OpenRecommendWin;
	/// <summary>
	/// Title must come before content and currency, because ShowTitleInfo reloads
	/// m_nCurrentSkillLevel for the new selection. For example, picking lightning group 2 at level
	/// 3 shows "Lightning Impulse Lv.3" and the group-2 column for that level.
	/// </summary>
	public void OnClick_SkillBtn(SKILL_TYPE kSkillType, int kGroup)
	{
		m_CurrentSelectedSkillType = kSkillType;
		m_nCurrentSelectedSkillGroup = kGroup;
		
		ShowSelectedState();
		ShowTitleInfo();
		ShowContentInfo();
		ShowRequirement();
		
		ShowCurrencyInfo();
	}
	
	/// <summary>
	/// Refreshes only the level and currency labels, leaving selection, shaders, frames and notices
	/// as they are.
	/// </summary>
	public void MSG_InitUIInfo()
	{
		RefreshLevelLabelInfo();
	}
	
	/// <summary>
	/// Full setup: selection first, so m_nCurrentSkillLevel is set before anything reads it.
	/// </summary>
	public void MSG_InitFirst()
	{
		OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 1);
		InitEquipState();
		RefreshSkillSpriteState();
		
		RefreshLinesState();
		
		//工具条栏实现全灰色
		SetBackState_SkillSatisfyCurrency();
		// InitSkillStateSatisfyCurrency sets every notice on or off itself, so the reset before it
		// clears all nine only as a starting state.
		InitSkillStateSatisfyCurrency();
		
		// The requirement pass only ever turns frames on except at level 5, so all nine are
		// cleared first.
		SetBackState_SkillSatisfyRequirement();
		InitSkillStateSatisfyRequirement();
	}
	
	private void SetBackState_SkillSatisfyRequirement()
	{
		// Assumes m_BgShinningFrame holds at least nine entries.
		for (int i=0; i<9; i++){
			m_BgShinningFrame[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Lights the frame of each slot whose previous group meets its requirement. For i=0 the index
	/// clamps to 0 and the requirement is 0, so group 1 passes whenever its level is at least 0.
	/// For i=2 it checks group 2's level against 4. It never turns a frame off except for level 5,
	/// so it depends on earlier clears.
	/// </summary>
	private void InitSkillStateSatisfyRequirement()
	{
		for (int i=0; i<3; i++){
			// Mathf.Max keeps i=0 from indexing -1; the value read there is the slot's own level,
			// not a previous one.
			int nFenceLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[Mathf.Max(i-1,0)];
			int nLightningLevel = GameRunningData.m_pInstance.m_CurrentLightningLevels[Mathf.Max(i-1,0)];
			int nBuffLevel = GameRunningData.m_pInstance.m_CurrentBuffLevels[Mathf.Max(i-1,0)];
			
			if (nFenceLevel >= m_SkillRequirements[i]){
				// A skill already at 5 is not lit; the clears below also drop a frame that an
				// upgrade to 5 left lit.
				if (GameRunningData.m_pInstance.m_CurrentFenceLevels[i] != 5){
					m_BgShinningFrame[i].SetActive(true);
				}
				
			}
			
			if (nLightningLevel >= m_SkillRequirements[i]){
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[i] != 5){
					m_BgShinningFrame[i+3].SetActive(true);
				}
				
			}
			
			if (nBuffLevel >= m_SkillRequirements[i]){
				
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[i] != 5){
					m_BgShinningFrame[i+6].SetActive(true);
				}
			}
			
			if (GameRunningData.m_pInstance.m_CurrentFenceLevels[i] == 5){
				m_BgShinningFrame[i].SetActive(false);
			}
			
			if (GameRunningData.m_pInstance.m_CurrentLightningLevels[i] == 5 ){
				m_BgShinningFrame[i+3].SetActive(false);
			}
			
			if (GameRunningData.m_pInstance.m_CurrentBuffLevels[i] == 5){
				m_BgShinningFrame[i+6].SetActive(false);
			}
			
		}
	}
	
	private void SetBackState_SkillSatisfyCurrency()
	{
		for (int i=0; i<9; i++){
			m_RedNotice[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Uses the same test as GetSkillCanUpgradeNums, so the lit notices match the count reported to
	/// the other screens.
	/// </summary>
	private void InitSkillStateSatisfyCurrency()
	{
		// Notice indices use the same layout as the frames: fence i, lightning i+3, buff i+6.
		// Lit only when the skill can be upgraded and its price is affordable.
		for (int i=0; i<3; i++){
			// CanUpgrade covers max level and requirement only; the price is checked separately
			// here.
			if ( CanUpgrade( SKILL_TYPE.SKILL_FENCE, i+1 ) == true && SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_FENCE, i+1 )){
				m_RedNotice[i].SetActive(true);
			}
			else
			{
				m_RedNotice[i].SetActive(false);
			}
			
			if ( CanUpgrade( SKILL_TYPE.SKILL_LIGHTNING, i+1 ) == true && SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_LIGHTNING, i+1 )){
				m_RedNotice[i+3].SetActive(true);
			}
			else
			{
				m_RedNotice[i+3].SetActive(false);
			}
			
			if ( CanUpgrade( SKILL_TYPE.SKILL_BUFF, i+1 ) == true && SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_BUFF, i+1 )){
				m_RedNotice[i+6].SetActive(true);
			}
			else
			{
				m_RedNotice[i+6].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The stored types are cast to ints that index the button arrays, so type values 0-2 match
	/// groups 1-3, the same mapping Upgrade and OnClick_EquipSkill write back with group-1.
	/// </summary>
	private void InitEquipState()
	{
		SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[(int)GameRunningData.m_pInstance.m_CurrentFenceType].transform.position );
		SetEquipUIPos(m_LightningEquipSprite, m_LightningUpgradeBtns[(int)GameRunningData.m_pInstance.m_CurrentLightningType].transform.position );
		SetEquipUIPos(m_BuffEquipSprite, m_BuffUpgradeBtns[(int)GameRunningData.m_pInstance.m_CurrentBuffType].transform.position); 
	}
	
	private void RefreshLevelLabelInfo()
	{
		// The loop length comes from m_FenceLvLable, so the lightning, buff and label-object
		// arrays must be at least that long.
		for (int i=0; i<m_FenceLvLable.Length; i++){
			m_FenceLvLable[i].text = GameRunningData.m_pInstance.m_CurrentFenceLevels[i].ToString();
			m_LightningLvLable[i].text = GameRunningData.m_pInstance.m_CurrentLightningLevels[i].ToString();
			m_BuffLvLabel[i].text = GameRunningData.m_pInstance.m_CurrentBuffLevels[i].ToString();
			
			// The level label object is hidden at level 0, when the skill is still locked.
			bool isActive = (GameRunningData.m_pInstance.m_CurrentFenceLevels[i]==0) ? false : true;
			m_FenceLbl[i].SetActive(isActive);
			isActive = (GameRunningData.m_pInstance.m_CurrentLightningLevels[i]==0) ? false : true;
			m_LightningLbl[i].SetActive(isActive);
			isActive = (GameRunningData.m_pInstance.m_CurrentBuffLevels[i]==0) ? false : true;
			m_BuffLbl[i].SetActive(isActive);
		}
		
		// Prefixed with m_CurrenyPreX, the candy and gem totals.
		m_Currency[0].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_Currency[1].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nGemNums.ToString();
		
		m_TotalCurrency[0].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nCandyNums;
		m_TotalCurrency[1].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nGemNums;
	}
	
	/// <summary>
	/// A level above 0 marks the skill as unlocked and gets the normal shader; level 0 stays gray.
	/// </summary>
	private void RefreshSkillSpriteState()
	{
		for (int i=0; i<m_FenceUpgradeSprite.Length; i++){
			if ( GameRunningData.m_pInstance.m_CurrentFenceLevels[i]>0 )
				m_FenceUpgradeSprite[i].shader = NormalShader;
			else
				m_FenceUpgradeSprite[i].shader = GrayShader;
			
			if ( GameRunningData.m_pInstance.m_CurrentLightningLevels[i]>0 )
				m_LightningUpgradeBtns[i].shader = NormalShader;
			else
				m_LightningUpgradeBtns[i].shader = GrayShader;
			
			if ( GameRunningData.m_pInstance.m_CurrentBuffLevels[i]>0 )
				m_BuffUpgradeBtns[i].shader = NormalShader;
			else
				m_BuffUpgradeBtns[i].shader = GrayShader;
			
		}
	}
	
	/// <summary>
	/// Runs after a level changes. ShowTitleInfo comes before the content and price so the new
	/// level is cached first, and RefreshSkillSuccessInfo later reads that new value.
	/// </summary>
	private void RefreshAfterUpgrade()
	{
		// refresh labels and sprites
		RefreshLevelLabelInfo();
		// The requirement frames are not reset here, because InitSkillStateSatisfyRequirement
		// below clears the frames of skills that reached 5.
		RefreshSkillSpriteState();
		
		// refresh title info and content info
		ShowTitleInfo();
		ShowContentInfo();
		
		ShowCurrencyInfo();
		
		RefreshLinesState();
		InitSkillStateSatisfyCurrency();
		InitSkillStateSatisfyRequirement();
	}
	
	private void ShowSelectedState()
	{
		// Assumes the group is 1 to 3; other values fall outside the button arrays.
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			m_SelectedFrameSprite.transform.position = m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup-1].transform.position;
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			m_SelectedFrameSprite.transform.position = m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position;	
			break;
		case SKILL_TYPE.SKILL_BUFF :
			m_SelectedFrameSprite.transform.position = m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position;	
			break;
		}
	}
	
	/// <summary>
	/// Besides building the title, this is where m_nCurrentSkillLevel is refreshed for the selected
	/// type and group.
	/// </summary>
	private void ShowTitleInfo()
	{
		string titleStr = string.Empty;
		
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup-1];
			// A level-0 skill shows its name alone; otherwise " Lv.N" is appended, e.g. "Spiked
			// Fence Lv.2".
			if (m_nCurrentSkillLevel == 0)
				titleStr = FENCE_NAMES[m_nCurrentSelectedSkillGroup-1];
			else
				titleStr = FENCE_NAMES[m_nCurrentSelectedSkillGroup-1] + " Lv." + Mathf.Max(m_nCurrentSkillLevel,1);
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup-1];
			if (m_nCurrentSkillLevel == 0)
				titleStr = LIGHTNING_NAMES[m_nCurrentSelectedSkillGroup-1];
			else
				titleStr = LIGHTNING_NAMES[m_nCurrentSelectedSkillGroup-1] + " Lv." + Mathf.Max(m_nCurrentSkillLevel,1);
			break;
		case SKILL_TYPE.SKILL_BUFF :
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup-1];	
			if (m_nCurrentSkillLevel == 0)
				titleStr = BUFF_NAMES[m_nCurrentSelectedSkillGroup-1];
			else
				titleStr = BUFF_NAMES[m_nCurrentSelectedSkillGroup-1] + " Lv." + Mathf.Max(m_nCurrentSkillLevel,1);
			break;
		}
		
		m_TitleLabel.text = titleStr;
	}
	
	/// <summary>
	/// Reads the Common tables at column min(level, 5) for the selected group. The group-1 text is
	/// built first and replaced for groups 2 and 3, and level 0 shows text with no numbers.
	/// </summary>
	private void ShowContentInfo()
	{
		string contentStr = string.Empty;
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			// The zombie-defence table is read one column further than the HP table, at
			// min(level,5)+1.
			contentStr = "Increase " + Common.FENCE_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel, 5)] + " HP";
			if (m_nCurrentSelectedSkillGroup == 2){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Increase HP\nKnockback zombies";
				else contentStr = "Increase " + Common.FENCE_UPGRADE_PROPERTY_ADDED[1, Mathf.Min(m_nCurrentSkillLevel, 5)]
					+ "HP\nKnockback " + Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[1, Mathf.Min(m_nCurrentSkillLevel, 5) + 1] + " zombies";
			}else if (m_nCurrentSelectedSkillGroup == 3){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Increase HP\nKnockout zombies";
				else contentStr = "Increase " + Common.FENCE_UPGRADE_PROPERTY_ADDED[2, Mathf.Min(m_nCurrentSkillLevel, 5)]
					+ "HP\nKnockout and kill " + Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[2, Mathf.Min(m_nCurrentSkillLevel, 5) + 1] + " zombies";
			}
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			// The y component is the kill count or stop time and z the auto-attack interval, as
			// the texts below use them.
			Vector3 vectorLightning = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup-1, Mathf.Min(5, m_nCurrentSkillLevel)];
			// At level 0 the frequency is written as "Once"; at other levels it comes from
			// TIMES_NAMES by level.
			if (m_nCurrentSkillLevel == 0)
				contentStr = "Click to release a lightning field to kill zombies.\nOnce a level";
			else contentStr = "Click to release a lightning field to kill " + vectorLightning.y + " zombies.\n" + TIMES_NAMES[m_nCurrentSkillLevel] + " a level";
			
			if (m_nCurrentSelectedSkillGroup == 2){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Release a lightning field to stop zombies.\nOnce a level";
				else contentStr = "Release a lightning field to stop zombies for " + vectorLightning.y + "s.\n" + TIMES_NAMES[m_nCurrentSkillLevel] + " a level";
			}else if (m_nCurrentSelectedSkillGroup == 3){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Auto attack zombies.\nRelease a lightning field to stop zombies.\nOnce a level";
				else contentStr = "Auto attack zombies per " + vectorLightning.z + "s.\nRelease a lightning field to stop zombies for " + vectorLightning.y + "s.\n" + TIMES_NAMES[m_nCurrentSkillLevel] + " a level";	
			}
			break;
		case SKILL_TYPE.SKILL_BUFF :
			// Unlike the fence and lightning reads, the level column is not clamped here.
			float fBuffValue = Common.BUFF_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup-1, m_nCurrentSkillLevel];
			// The table holds a fraction, so 0.05 would show as 5%.
			fBuffValue *= 100.0f;
			if (m_nCurrentSkillLevel == 0)
				contentStr = "Have chance to summon bombers\nBomber can blow off other zombies";
			else contentStr = fBuffValue + "% chance to summon a bomber\nBomber can blow off other zombies";
			
			if (m_nCurrentSelectedSkillGroup == 2){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Have chance to summon candy zombies\nCandy zombie offer extra candies!";
				else contentStr = fBuffValue + "% chance to summon a candy zombie\nCandy zombie offer extra candies!";
			}else if (m_nCurrentSelectedSkillGroup == 3){
				if (m_nCurrentSkillLevel == 0)
					contentStr = "Have chance to summon gem zombies\nGem zombie offer extra gems!";
				else contentStr = fBuffValue + "% chance to summon a gem zombie\nGem zombie offer extra gems!";	
			}
			break;
		}
		
		m_ContentLabel.text = contentStr;
	}
	
	/// <summary>
	/// Reads the price at column min(level, 4), where x is candy and y is gems, both cast to int;
	/// at level 5 the price stays hidden by ShowSpriteInfo.
	/// </summary>
	private void ShowCurrencyInfo()
	{
		int nGemNum = 0;
		int nCandyNum = 0;
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			nCandyNum = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].x;
			nGemNum = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].y;
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			nCandyNum = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].x;
			nGemNum = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].y;
			break;
		case SKILL_TYPE.SKILL_BUFF :
			nCandyNum = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].x;
			nGemNum = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup-1, Mathf.Min(m_nCurrentSkillLevel,4)].y;
			break;
		}
		ShowSpriteInfo(nCandyNum, nGemNum);
	}
	
	/// <summary>
	/// The level-5 check must come first so a maxed skill shows no price. If both amounts are 0, no
	/// branch runs and the sprites and price label keep their previous state.
	/// </summary>
	private void ShowSpriteInfo(int kCandyNum, int kGemNum)
	{
		Debug.Log("钻石数量是 : " + kGemNum);
		
		if (m_nCurrentSkillLevel == 5){
			HideAllCurrencySprite();
			m_PriceLbl.SetActive(false);
			return;
		}
		
		if (kCandyNum > 0 && kGemNum > 0)
		{
			// Each branch hides all three sprites first so a layout from the previous selection
			// does not stay visible.
			HideAllCurrencySprite();
			m_PriceLbl.SetActive(true);
			m_LeftCandySprite.SetActive(true);
			m_RightSprite.SetActive(true);
			
			m_LeftLabel.text = "X " + kCandyNum;
			m_RightLabel.text = "X " + kGemNum;
		}
		else if (kCandyNum > 0 && kGemNum == 0)
		{
			HideAllCurrencySprite();
			m_PriceLbl.SetActive(true);
			m_LeftCandySprite.SetActive(true);
			
			m_LeftLabel.text = "X " + kCandyNum;
		}
		else if (kCandyNum == 0 && kGemNum > 0)
		{
			// A gem-only price uses the left slot and left label, with the gem sprite in place of
			// candy.
			HideAllCurrencySprite();
			m_PriceLbl.SetActive(true);
			m_LeftGemSprite.SetActive(true);
			
			m_LeftLabel.text = "X " + kGemNum;
		}

	}
	
	private void HideAllCurrencySprite()
	{
		m_LeftCandySprite.SetActive(false);
		m_LeftGemSprite.SetActive(false);
		m_RightSprite.SetActive(false);
	}
	
	
	/// <summary>
	/// Shows what the selected group needs from the group before it in the same skill type. Group 1
	/// has none and shows white "N/A".
	/// </summary>
	public void ShowRequirement()
	{
		// 如果是选中的猫炸弹槽，则提醒无
		if (m_nCurrentSelectedSkillGroup == 1)
		{
			m_RequirementLabel.color = Color.white;
			m_RequirementLabel.text = "N/A";
			return;
		}
		
		string strReq = string.Empty;
		
		Debug.LogWarning("现在选择的技能的类型是 : " + m_CurrentSelectedSkillType);
		
		// 因为猫炸弹不需要提醒
		int nRealSkillGroup = m_nCurrentSelectedSkillGroup - 2;
		
		// Example: fence group 3 gives nRealSkillGroup 1 and nPreSkillLevel 4, so the text is
		// "Spiked Fence level 4", shown in the ok color once fence group 2 reaches 4.
		int nPreSkillLevel = m_SkillRequirements[m_nCurrentSelectedSkillGroup - 1];
		
		switch(m_CurrentSelectedSkillType){
			case SKILL_TYPE.SKILL_FENCE : 
				// Assumes the group is 2 or 3 at this point, so nRealSkillGroup is 0 or 1.
				strReq = FENCE_NAMES[nRealSkillGroup] + " level " + nPreSkillLevel;
				if (GameRunningData.m_pInstance.m_CurrentFenceLevels[nRealSkillGroup] >= nPreSkillLevel)
					m_RequirementLabel.color = m_RequirementOkColor;
				else m_RequirementLabel.color = m_RequirementNoOkColor;
				break;
			case SKILL_TYPE.SKILL_LIGHTNING :
				strReq = LIGHTNING_NAMES[nRealSkillGroup] + " level " + nPreSkillLevel;
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[nRealSkillGroup] >= nPreSkillLevel)
					m_RequirementLabel.color = m_RequirementOkColor;
				else m_RequirementLabel.color = m_RequirementNoOkColor;
				break;
			case SKILL_TYPE.SKILL_BUFF : 
				strReq = BUFF_NAMES[nRealSkillGroup] + " level " + nPreSkillLevel;
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[nRealSkillGroup] >= nPreSkillLevel)
					m_RequirementLabel.color = m_RequirementOkColor;
				else m_RequirementLabel.color = m_RequirementNoOkColor;
				break;
		}
		
		m_RequirementLabel.text = strReq;
	}
	
	
	// window about
	private void ShowReminder_SkillLevelMax()
	{
		// Opened from OnClick_UpgradeBtn and closed by OnClick_CloseLevelMaxWindow.
		windowUpgradeMax.SetActive(true);
		Debug.Log("技能已经满级了！");
	}
	
	// 刷新升级的数据
	private void RefreshSkillUpgradeInfo()
	{
		// Describes the level being bought, one above the cached level. OnClick_UpgradeBtn returns
		// at level 5, so this runs only for levels 0 to 4 and reads table columns up to 5.
		int nSkillLevel = m_nCurrentSkillLevel + 1;
		// The bracketed hex codes color the enclosed text in the label, and [-] ends that color.
		m_SkillInfoTitle.text = "Upgrade to\n[e7d299]" + SKILL_NAMES[((int)m_CurrentSelectedSkillType), m_nCurrentSelectedSkillGroup - 1] + "[-] level [e7d299]" + nSkillLevel + "[-]";
		
		string strSkillInfo = string.Empty;
		
		// notice !!! : can not use switch when ++
		// can use switch when access
		if (m_CurrentSelectedSkillType == SKILL_TYPE.SKILL_FENCE)
		{
			// Both reads use the same offsets as ShowContentInfo, shifted one level up: HP at
			// level+1 and zombies at level+2.
			int nIncreaseNum = Common.FENCE_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
			int nZombiesNum = Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 2];
			
			if (m_nCurrentSelectedSkillGroup == 1)
				strSkillInfo = "-Increase [44da5a]" + nIncreaseNum + "[-] HP";
			else if (m_nCurrentSelectedSkillGroup == 2)
				strSkillInfo = "-Increase [44da5a]" + nIncreaseNum + "[-] HP" + "\n-Knockback [44da5a]" + nZombiesNum + "[-] zombies";
			else if (m_nCurrentSelectedSkillGroup == 3)
				strSkillInfo = "-Increase [44da5a]" + nIncreaseNum + "[-] HP" + "\n-Knockout and kill [44da5a]" + nZombiesNum + "[-] zombies";
		}
		else if (m_CurrentSelectedSkillType == SKILL_TYPE.SKILL_LIGHTNING)
		{
			// Same vector layout as in ShowContentInfo: y for kill count or stop time, z for the
			// interval.
			Vector3 lightingVector3 = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup-1, m_nCurrentSkillLevel + 1];
			
			if (m_nCurrentSelectedSkillGroup == 1)
				strSkillInfo = "-Click to release a lightning field to kill [44da5a]" + lightingVector3.y + "[-] zombies.\n-[44da5a]"
					+ TIMES_NAMES[m_nCurrentSkillLevel + 1] + "[-] a level";
			
			else if (m_nCurrentSelectedSkillGroup == 2)
				strSkillInfo = "-Release a lightning field to stop zombies for [44da5a]" + lightingVector3.y + "[-]s.\n-[44da5a]"
					+ TIMES_NAMES[m_nCurrentSkillLevel + 1] + "[-] a level";
			
			else if (m_nCurrentSelectedSkillGroup == 3)
				strSkillInfo = "-Auto attack zombies per [44da5a]" + lightingVector3.z + "[-]s.\n-Release a lightning field to stop zombies for [44da5a]"
					+ lightingVector3.y + "[-]s.\n-[44da5a]" + TIMES_NAMES[m_nCurrentSkillLevel + 1] + "[-] a level";
		}
		else if (m_CurrentSelectedSkillType == SKILL_TYPE.SKILL_BUFF)
		{
			// Converted to a percentage as in ShowContentInfo.
			float fBuffValue = Common.BUFF_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
			fBuffValue *= 100.0f;
			
			if (m_nCurrentSelectedSkillGroup == 1)
				strSkillInfo = "-[44da5a]" + fBuffValue + "%[-] chance to summon\na bomber" + "\n-Bomber can blow off other zombies";
			else if (m_nCurrentSelectedSkillGroup == 2)
				strSkillInfo = "-[44da5a]" + fBuffValue + "%[-] chance to summon\na candy zombie" + "\n-Candy zombie offer extra candies!";
			else if (m_nCurrentSelectedSkillGroup == 3)
				strSkillInfo = "-[44da5a]" + fBuffValue + "%[-] chance to summon\na gem zombie" + "\n-Gem zombie offer extra gems!";
		}
		
		m_SkillInfoContent.text = strSkillInfo;
	}
	
	/// <summary>
	/// The text is rebuilt before the window opens so it matches the current selection and level.
	/// </summary>
	private void ShowReminder_SkillInfo()
	{
		RefreshSkillUpgradeInfo();
		windowLevelUpgradeInfo.SetActive(true);
	}
	
	
	/// <summary>
	/// Called after Upgrade, so the cached level is already the new one.
	/// </summary>
	private void ShowReminder_UpgradeSuccess()
	{
		RefreshSkillSuccessInfo();
		windowUpgradeSuccess.SetActive(true);
	}
	
	private void RefreshSkillSuccessInfo()
	{
		// Uses m_nCurrentSkillLevel, which RefreshAfterUpgrade refreshed through ShowTitleInfo;
		// calling this before Upgrade would show the old level.
		m_SkillSuccessLbl.text = "[e7d299]" + SKILL_NAMES[((int)m_CurrentSelectedSkillType), m_nCurrentSelectedSkillGroup - 1] + "[-] just reached\nlevel[e7d299] " + m_nCurrentSkillLevel + "[-]";
	}
	
	public void OnClick_CloseUpgradeSuccessWindow()
	{
		windowUpgradeSuccess.SetActive(false);
	}
	
	public void OnClick_CloseLevelMaxWindow()
	{
		windowUpgradeMax.SetActive(false);
	}
	
	/// <summary>
	/// Opened when the previous group's level is too low; closed by
	/// OnClick_CloseNoLevelSatisWindow.
	/// </summary>
	private void ShowReminder_NotSatisfyLevelRequirement()
	{
		windowLevelNoSatis.SetActive(true);
		Debug.Log("未达到技能升级的等级要求");
	}
	
	public void OnClick_CloseNoLevelSatisWindow()
	{
		windowLevelNoSatis.SetActive(false);
	}
	
	/// <summary>
	/// Checks run in order: max level, the previous group's requirement, currency, then CanUpgrade.
	/// Only when all pass does the confirmation window open. The actual upgrade waits for
	/// OnClick_UpgradeOk.
	/// </summary>
	public void OnClick_UpgradeBtn()
	{
		// Reads the cached level, so a selection must have set it before this click.
		if (m_nCurrentSkillLevel >= 5)
		{
			// play sound for button click
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
			
			ShowReminder_SkillLevelMax();
			return;
		}
		
		// Failing the requirement plays the fail sound and opens the requirement window instead.
		if ( !IsSelectedSkillSatisfyLevelRequirement() )
		{
			// play sound for button cancel
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			
			ShowReminder_NotSatisfyLevelRequirement();
			return;
		}
		
		Debug.Log("点击升级按钮");
		
		// 如果是当前的钱不够
		if ( !SkillStore.GetInstance().IsCurrencyEnough( m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup ) )
		{
			// On a shortfall, the recommend window is offered for candy if any candy is missing,
			// otherwise for gems if gems are missing. For example, needing 0 candy and 20 gems
			// opens the gem offer for 20.
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			
			Debug.Log("升级所需前不够");
			// Reads values from SkillStore after the IsCurrencyEnough call just above.
			int nNeedCandy = SkillStore.GetInstance().GetRecommendCandyNum();
			int nNeedGem = SkillStore.GetInstance().GetRecommendGemNum();
			
			Debug.Log("所需的糖果数量 : " + nNeedCandy 
				+ "所需钻石数量 : " + nNeedGem);
			
			if (nNeedCandy > 0){
				if (delegate_OpenRecommendWin != null){
					delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.CANDY, nNeedCandy);
				}
			}else if (nNeedCandy <= 0 && nNeedGem > 0){
				if (delegate_OpenRecommendWin != null){
					delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.GEM, nNeedGem);
				}
			}
			return;
		}
		
		// 如果是所需要的等级不够
		if ( !CanUpgrade(m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup) )
		{
			// Reached only if CanUpgrade disagrees with the checks above; nothing is shown to the
			// player.
			Debug.Log("不能升级");
			return;
		}
		
		// play sound for button upgrade
		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
		
		// The confirmation window's OK button leads to OnClick_UpgradeOk.
		ShowReminder_SkillInfo();
	}
	
	
	/// <summary>
	/// Upgrade must run before the success window, because the window text reads the level that
	/// Upgrade's refresh caches.
	/// </summary>
	public void OnClick_UpgradeOk()
	{
		Upgrade();
		
		// play sound
		MainSceneSoundController.m_pInstance.PlaySoundByName("Star3_Light");
		
		ShowReminder_UpgradeSuccess();
	}
	
	public void OnClick_CloseUpgradeInfo()
	{
		windowLevelUpgradeInfo.SetActive(false);
	}
	
	/// <summary>
	/// Raises the selected skill's level by one and also equips that group for its skill type,
	/// moving the marker and storing the type as group-1.
	/// </summary>
	private void Upgrade()
	{
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup-1] += 1;
			SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup-1].transform.position);
			GameRunningData.m_pInstance.m_CurrentFenceType = (FENCE_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup-1] += 1;
			SetEquipUIPos(m_LightningEquipSprite, m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position);
			GameRunningData.m_pInstance.m_CurrentLightningType = (LIGHTNING_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		case SKILL_TYPE.SKILL_BUFF :
			GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup-1] += 1;
			SetEquipUIPos(m_BuffEquipSprite, m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position);
			GameRunningData.m_pInstance.m_CurrentBuffType = (BUFF_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		}
		
		// Currency is consumed after the level change; IsCurrencyEnough was checked for this
		// selection in OnClick_UpgradeBtn.
		SkillStore.GetInstance().ConsumeCurrency();
		
		// Repaints after the data change so labels, shaders, lines, notices and frames reflect the
		// new level.
		RefreshAfterUpgrade();
		
		// Saves the new levels, then closes the confirmation window.
		ProfileManager.GetInstance().SaveSkillLevelInfo();
		
		OnClick_CloseUpgradeInfo();
	}
	
	/// <summary>
	/// Checks level and requirement only, not currency; callers that need affordability also call
	/// IsCurrencyEnough. Level 5 or more always returns false, and group 1 is then always allowed.
	/// </summary>
	private bool CanUpgrade(SKILL_TYPE kCurrentSkillType, int kCurrentSkillGroup)
	{
		// Stays 0 if the type matches no case, which lets the checks below proceed.
		int nCurrentSkillLevel = 0;
		switch(kCurrentSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			 nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup-1];
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			 nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup-1];
			break;
		case SKILL_TYPE.SKILL_BUFF :
			 nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup-1];
			break;
		}
		
		if (nCurrentSkillLevel >= 5)
		{
			return false;
		}
		
		// for bombers
		if (kCurrentSkillGroup == 1) return true;
		
		// for candy or fence
		if (kCurrentSkillGroup == 2)
		{
			// Group 2 needs group 1 (index group-2) at m_SkillRequirements[1], i.e. level 4.
			switch(kCurrentSkillType){
			case SKILL_TYPE.SKILL_FENCE :
				if ( GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			case SKILL_TYPE.SKILL_LIGHTNING :
				if ( GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			case SKILL_TYPE.SKILL_BUFF :
				if ( GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			}
			// return false when is candy level and not satify level requirement
			return false;
		}
			
		// for gem group
		if (kCurrentSkillGroup == 3)
		{
			// Group 3 needs group 2 at m_SkillRequirements[2], also 4.
			switch(kCurrentSkillType){
			case SKILL_TYPE.SKILL_FENCE :
				if (GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			case SKILL_TYPE.SKILL_LIGHTNING :
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			case SKILL_TYPE.SKILL_BUFF :
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup-2] >= m_SkillRequirements[kCurrentSkillGroup-1])
					return true;
				break;
			}
			return false;
		}
		
		if ( ! SkillStore.GetInstance().IsCurrencyEnough(kCurrentSkillType, kCurrentSkillGroup) ){
			return false;	
		}
			
		
		return false;
	}
	
	/// <summary>
	/// Same requirement test as CanUpgrade for the current selection but with no max-level check;
	/// OnClick_UpgradeBtn handles max level before calling it.
	/// </summary>
	private bool IsSelectedSkillSatisfyLevelRequirement()
	{
		// for bomb
		if (m_nCurrentSelectedSkillGroup == 1) return true;
		
		// for candy or fence
		if (m_nCurrentSelectedSkillGroup == 2)
		{
			// With the requirement table {0, 4, 4}, a group-2 selection needs group 1 at level 4
			// or higher.
			int nRequiredLevel = m_SkillRequirements[m_nCurrentSelectedSkillGroup-1];
			switch(m_CurrentSelectedSkillType){
			case SKILL_TYPE.SKILL_FENCE :
				if ( GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			case SKILL_TYPE.SKILL_LIGHTNING :
				if ( GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			case SKILL_TYPE.SKILL_BUFF :
				if ( GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			}
			// return false when is candy level and not satify level requirement
			return false;
		}
			
		// for gem group
		if (m_nCurrentSelectedSkillGroup == 3)
		{
			int nRequiredLevel = m_SkillRequirements[m_nCurrentSelectedSkillGroup-1];
			switch(m_CurrentSelectedSkillType){
			case SKILL_TYPE.SKILL_FENCE :
				if( GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			case SKILL_TYPE.SKILL_LIGHTNING :
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			case SKILL_TYPE.SKILL_BUFF :
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup-2] >= nRequiredLevel)
					return true;
				break;
			}
			return false;
		}
		
		return false;
	}
	
	// 给提醒统计可以升级的数量
	public int GetSkillCanUpgradeNums()
	{
		// Counts the nine slots that could be upgraded and paid for right now, from 0 to 9, by the
		// same test that lights the red notices.
		int nCanUpgradeNum = 0;
		// Groups are passed 1-based, hence i+1.
		for (int i=0; i<3; i++){
			if ( CanUpgrade( SKILL_TYPE.SKILL_FENCE, i+1 ) == true &&
				SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_FENCE, i + 1 )){
				nCanUpgradeNum ++;
			}
				
			
			if ( CanUpgrade( SKILL_TYPE.SKILL_LIGHTNING, i+1 ) == true 
				&& SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_LIGHTNING, i+1 ))
				nCanUpgradeNum ++;
			
			if ( CanUpgrade( SKILL_TYPE.SKILL_BUFF, i+1 ) == true 
				&& SkillStore.GetInstance().IsCurrencyEnough( SKILL_TYPE.SKILL_BUFF, i+1 ) )
				nCanUpgradeNum ++;
		}
		
		return nCanUpgradeNum;
	}
	
	/// <summary>
	/// Equips the selected group for its skill type. A locked skill (cached level 0) only plays the
	/// fail sound. Otherwise it moves the marker, stores the type as group-1 and saves the choice.
	/// </summary>
	public void OnClick_EquipSkill()
	{
		if (m_nCurrentSkillLevel == 0){
			// play sound for fail
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			
			return;
		}
			
		
		switch(m_CurrentSelectedSkillType){
		case SKILL_TYPE.SKILL_FENCE :
			SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup-1].transform.position);
			GameRunningData.m_pInstance.m_CurrentFenceType = (FENCE_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		case SKILL_TYPE.SKILL_LIGHTNING :
			SetEquipUIPos(m_LightningEquipSprite, m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position);
			GameRunningData.m_pInstance.m_CurrentLightningType = (LIGHTNING_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		case SKILL_TYPE.SKILL_BUFF :
			SetEquipUIPos(m_BuffEquipSprite, m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup-1].transform.position);	
			GameRunningData.m_pInstance.m_CurrentBuffType = (BUFF_TYPE)(m_nCurrentSelectedSkillGroup-1);
			break;
		}
		
		ProfileManager.GetInstance().SaveSkillEquipInfo();
		
		// play sound for skill equip
		MainSceneSoundController.m_pInstance.PlaySoundByName("Equip");
	}
	
	/// <summary>
	/// The marker sits 0.09 world units up and right of the button, not centred on it.
	/// </summary>
	private void SetEquipUIPos(GameObject kEquipUI, Vector3 targetPos)
	{
		kEquipUI.transform.position = targetPos + new Vector3(0.09f, 0.09f, 0.0f);
	}
	
	// 技能点炸弹收藏架上的工具条计数==============================
	// 刷新支撑栏计数
	private void RefreshLinesState()
	{
		// Every line starts gray so that each call repaints all nine from the current levels.
		ResetLinesState();
		
		for (int i=0; i<3; i++){
			
			// Line i of a column lights once that skill's group i+1 reaches m_LineStateLevels[i],
			// e.g. group 3 needs level 5.
			if ( GameRunningData.m_pInstance.m_CurrentFenceLevels[i] >= m_LineStateLevels[i] )
			{
				m_LineColumn_01[i].shader = NormalShader;
			}
			if ( GameRunningData.m_pInstance.m_CurrentLightningLevels[i] >= m_LineStateLevels[i] )
			{
				m_LineColumn_02[i].shader = NormalShader;
			}
			
			if ( GameRunningData.m_pInstance.m_CurrentBuffLevels[i] >= m_LineStateLevels[i] ){
				m_LineColumn_03[i].shader = NormalShader;
			}
		}
	}
	
	private void ResetLinesState()
	{
		// Assumes each line-column array holds at least three sprites.
		for (int i=0; i<3; i++){
			m_LineColumn_01[i].shader = GrayShader;
			m_LineColumn_02[i].shader = GrayShader;
			m_LineColumn_03[i].shader = GrayShader;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Registration is done once here at startup, not on enable.
		RegisterEvent();
	}
	
	/// <summary>
	/// Chooses the hook by the loaded scene's name; in other scenes nothing is registered.
	/// </summary>
	void RegisterEvent()
	{
		if (Application.loadedLevelName.Equals("Main"))
		{
			// Added to the event with +=, so other handlers stay attached and each Start adds
			// another.
			MainGameUIController.event_SkillNotice += this.GetSkillCanUpgradeNums;
		}
		else if (Application.loadedLevelName.Equals("Game"))
		{
			// Assigned with =, replacing whatever delegate was stored before.
			GameUIController.delegate_canUpgrade = this.GetSkillCanUpgradeNums;
		}
	}
}
