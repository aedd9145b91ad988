/*
 * Runs the daily login reward panel in the main menu. Opening the panel hides the mode or level
 * selection window and the side buttons, and m_nWindowFlag records which window was open so
 * closing can bring it back. Claiming sets the GameRunningData got flag before EveryDayLogin
 * grants the reward. It then refreshes the currency labels and clears the notice markers.
 * RefreshEveryDayNoticeUI, hooked to EveryDayLogin's event in Start, shows or hides those markers
 * from the same flag, and Awake publishes the instance through m_pInstance.
 */
using UnityEngine;

public class EveryDayUIController : MonoBehaviour
{
	public UILabel m_nCandyLbl;
	public UILabel m_nGemLbl;
	public UILabel[] m_LoginRewardslbl;
	public UISprite[] m_daySpriteBG;
	public UnityEngine.GameObject[] m_OkFlag;
	public UnityEngine.GameObject m_ItemShopWindowBtn;
	public UnityEngine.GameObject m_CurrencyShopWindowBtn;
	public UnityEngine.GameObject m_UpgradeWindowBtn;
	public 	UnityEngine.GameObject m_BackBtn;
	public UnityEngine.GameObject m_TreasureBtn;
	public UnityEngine.GameObject m_WinSlecetSceneBG;
	public UnityEngine.GameObject m_ModeSlectWindow;
	public UnityEngine.GameObject m_LevelSelectWindow;
	public UnityEngine.GameObject m_EveryDayLoginWindow;
	public UnityEngine.GameObject m_RedNotice;
	public UnityEngine.GameObject m_TreasureLit;
	public UnityEngine.GameObject m_WindowLit;
	
	/// <summary>
	/// 1 means mode select was open, 2 means level select, 3 means neither. It is 0 until the panel
	/// first opens, and closing from 0 reopens nothing.
	/// </summary>
	private int m_nWindowFlag;
	
	public static EveryDayUIController m_pInstance = null;
	
	public void RefreshCurrencyUI()
	{
		m_nCandyLbl.text = "X " + GameRunningData.m_pInstance.m_nCandyNums;
		m_nGemLbl.text = "X " + GameRunningData.m_pInstance.m_nGemNums;
	}
	
	private void UpdateUI(bool kIsShow)//关闭除了点击今日登陆奖励之外关闭所有按钮
	{
		
		m_ItemShopWindowBtn.SetActive(kIsShow);
		m_CurrencyShopWindowBtn.SetActive(kIsShow);
		m_UpgradeWindowBtn.SetActive(kIsShow);
		m_BackBtn.SetActive(kIsShow);
		m_TreasureBtn.SetActive(kIsShow);
		RefreshEveryDayLoginUI();//update通过今日登陆奖励获得的图片
	}
	
	public void OnClick_GetLoginReward()
	{
		// The panel closes even when the reward was already claimed. The flag is set before
		// granting, so a repeat click grants nothing.
		Close_EveryDayLoginWindow();
		if (GameRunningData.m_pInstance.m_bIsGot)
		{
			return;
		}
		GameRunningData.m_pInstance.m_bIsGot = true;//领取
		EveryDayLogin.m_pInstance.GetLoginRewards();
		MainSceneSoundController.m_pInstance.PlaySoundByName("Star3_Light");
		RefreshCurrencyUI();
		m_RedNotice.SetActive(false);
		m_TreasureLit.SetActive(false);
		m_WindowLit.SetActive(false);
	}
	
	public void OnClick_PlayGameToEveryDayLoginWin()
	{
		if (GameRunningData.m_pInstance.m_bIsGot)
		{
			return;
		}
		
		// Invoke opens the panel after 0.05 s and finds the method by name, so this string must
		// match OnClick_OpenEveryDayLogin.
		Invoke("OnClick_OpenEveryDayLogin", 0.05f );
	}

	public void OnClick_OpenEveryDayLogin()//打开今日登陆面板
	{
		if (m_ModeSlectWindow.activeSelf)
		{
			m_nWindowFlag = 1;
			m_ModeSlectWindow.SetActive(false);
		}
		else if (m_LevelSelectWindow.activeSelf)
		{
			m_nWindowFlag = 2;
			m_LevelSelectWindow.SetActive(false);
		}
		else if(!m_ModeSlectWindow.activeSelf && !m_LevelSelectWindow.activeSelf)
		{
			m_nWindowFlag = 3;
		}
		UpdateUI(false);
		m_EveryDayLoginWindow.SetActive(true);//按钮面板
	}
	
	private void Close_EveryDayLoginWindow()//关闭面板
	{
		m_EveryDayLoginWindow.SetActive(false);
		Debug.Log("当前的windowflag是 : " + m_nWindowFlag);
		UpdateUI(true);
		if (m_nWindowFlag == 1)
		{
			m_ModeSlectWindow.SetActive(true);
		}
		else if (m_nWindowFlag == 2)
		{
			m_LevelSelectWindow.SetActive(true);
		}
		else if (m_nWindowFlag == 3)
		{
			// If neither window was open before, closing shows the scene background together with
			// the mode selection window.
			m_WinSlecetSceneBG.SetActive(true);
			m_ModeSlectWindow.SetActive(true);
		}
	}
	
	public void RefreshEveryDayLoginUI()
	{
		// m_nCurrentDay is 1-based. On day 3, indices 0 and 1 show as done, index 2 is today and
		// indices 3 to TOTAL_DAYS - 1 are upcoming. The label, flag and sprite arrays each need at
		// least TOTAL_DAYS entries.
		int tCurrentLogDay = GameRunningData.m_pInstance.m_nCurrentDay-1;
		
		int tToday = tCurrentLogDay + 1;
		Debug.Log("当前登录的是第 : " + tToday + " 天");
		Debug.Log("当前是否已经领取过登录奖励" + GameRunningData.m_pInstance.m_bIsGot);
		for (int i=0; i<tCurrentLogDay; ++i)
		{
			m_LoginRewardslbl[i].text = string.Empty;
			m_OkFlag[i].SetActive(true);
			m_daySpriteBG[i].spriteName = "03_UI_Daily_IconA";
		}
		
		if (GameRunningData.m_pInstance.m_bIsGot)//已经领取过了还亮着，就显示ok
		{
			m_LoginRewardslbl[tCurrentLogDay].text = string.Empty;
		
			m_daySpriteBG[tCurrentLogDay].spriteName = "03_UI_Daily_IconA";
			m_OkFlag[tCurrentLogDay].SetActive(true);
		}
		else
		{
			m_OkFlag[tCurrentLogDay].SetActive(false);
			// Shows the larger of the award's x and y; the +0.1f stops a float such as 9.9999 from
			// truncating to 9.
			int tValue = (int)(Mathf.Max(Common.EVERYDAY_AWARDS[tCurrentLogDay].x, Common.EVERYDAY_AWARDS[tCurrentLogDay].y) + 0.1f);
			m_LoginRewardslbl[tCurrentLogDay].text = tValue.ToString();
			// Only an unclaimed today uses the IconB sprite; every other slot uses IconA.
			m_daySpriteBG[tCurrentLogDay].spriteName = "03_UI_Daily_IconB";	
			
		}
	
		for (int i=tCurrentLogDay+1; i<Common.TOTAL_DAYS; ++i)
		{
			m_OkFlag[i].SetActive(false);
			int tValue = (int)(Mathf.Max(Common.EVERYDAY_AWARDS[i].x, Common.EVERYDAY_AWARDS[i].y) + 0.1f);
			m_LoginRewardslbl[i].text = tValue.ToString();
			m_daySpriteBG[i].spriteName = "03_UI_Daily_IconA";
		}
	}
	
	public void RefreshEveryDayNoticeUI()//在已经获得对应奖励且领取后隐藏ＵＩ提示
	{
		if (GameRunningData.m_pInstance.m_bIsGot)
		{
			m_RedNotice.SetActive(false);
			m_TreasureLit.SetActive(false);
			m_WindowLit.SetActive(false);
		}
		else
		{
			m_RedNotice.SetActive(true);
			m_TreasureLit.SetActive(true);
			m_WindowLit.SetActive(true);
		}
	}
	
	private void RegisterEvent()
	{
		EveryDayLogin.m_pInstance.event_refreshNotice += RefreshEveryDayNoticeUI;
	}
	
	
	
	void Start ()
	{
		RegisterEvent();
	}
	
	void Awake()
	{
		m_pInstance = this;
	}
}
