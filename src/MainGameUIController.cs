/*
 * Runs the main menu scene by toggling GameObjects between the title screen, mode select, the
 * story level map, and the shop, upgrade and currency windows opened beneath mode select. Star
 * totals and red badges are recomputed from GameRunningData and from static delegates that other
 * scripts fill in. While the gift is not bought it shows an AdMob banner and Chartboost
 * interstitials. Half a second after Start, Update reopens the window named by
 * GameRunningData.m_nWhichWindow, once.
 */
using UnityEngine;

public class MainGameUIController : MonoBehaviour {

    public UIAtlas m_EffectAtlas;

    public GameObject windowMain;
    public GameObject m_Logo;
    public GameObject windowSelectSceneBG;
    public GameObject windowSelectModeScene;
    public GameObject windowSroryMode;
    public GameObject windowShop;
    public GameObject windowBG_Items;
    public GameObject windowUpgade;
    public GameObject windowCurrencyShop;
    public GameObject windowSurvivalModeLocked;
    public GameObject BgCollider;

    public delegate int Delegate_GetShopBtnNoticeCount();
    public delegate void Delegate_ShowGiftWindow();
    public delegate void Delegate_Toggle(bool kForward);

    /// <summary>
    /// These static delegates are set by other scripts and null-checked before every call, so a
    /// missing provider just skips that refresh or popup.
    /// </summary>
    public static Delegate_ShowGiftWindow delegate_ShowGiftWindow;
    public static Delegate_GetShopBtnNoticeCount delegate_GetShopBtnNoticeCount;
    public static Delegate_Toggle delegate_Toggle;
    public UIScrollView m_scrollViewPanel;

    public GameObject m_RedLineWithVolumeSwitch;
    public GameObject m_StaffList;
    Animator m_StaffAnimator;
    public TweenPosition m_TweenPos;
    public Transform m_SetPanel;

    //关卡按钮
    public GameObject[] m_LevelButtons;
    //商店窗口控制器
    public GameObject m_ShopUIController;
    //升级窗口控制器
    public GameObject m_UpgradeUIController;
    //购买货币控制器
    public GameObject m_CurrencyUIController;

    //宝物按钮Root
    public GameObject treasureButton;

    //技能更新红色提示
    public GameObject m_SkillRedNotice;
    //方尖碑按钮红色提示
    public GameObject m_ShopBtnRedNotice;

    //星星数量数据
    public UILabel m_StarDataLbl;
    //技能点提示件数量
    public UILabel m_SkillRedData;
    //方尖碑需要购买的技能提示件数量
    public UILabel m_ShopBtnRedData;

    //糖果与钻石数量文本
    public UILabel m_CandyLbl;
    public UILabel m_GemLbl;

    //章节Panel
    public Transform[] m_Chapters;
    //最高级关卡赛飞鸟位置
    public Transform m_CurrentMaxLvl;

    public delegate void DelegateWithTwoPara(Transform tran, Vector3 pos);

    /// <summary>
    /// Invoked from Update with the chapter Transform of the last played level and Vector3.zero.
    /// </summary>
    public static DelegateWithTwoPara delegate_RefreshChapter;

    private int m_nStarNums;

    //路标中心点
    public GameObject m_WinExit;
    public GameObject m_Reminder;

    /// <summary>
    /// Seconds since Start; Update stops advancing it once it passes CALLBACK_TIME.
    /// </summary>
    private float m_Timer;

    public delegate int GetSkillNoticeCount();
    /// <summary>
    /// Being an event with a return value, invoking it with several handlers yields only the last
    /// handler's count.
    /// </summary>
    public static event GetSkillNoticeCount event_SkillNotice;

    //记录是不是第一次打开技能窗口 是的话就初始化状态已是最高级的技能状态
    private bool m_bIsFirstTimeOpenSkillWindow = true;

    //记录是不是第一次打开金钱窗口 是的话就初始化Gift状态
    private bool m_bIsFirstTimeOpenCurrencyWindow = true;

    private float CALLBACK_TIME = 0.5f;

    /// <summary>
    /// Chartboost callbacks hooked in OnEnable: display events turn BgCollider on and dismiss
    /// events turn it off, for interstitials and the more-apps page alike.
    /// </summary>
    private void didDismissMoreApps(ChartboostSDK.CBLocation location) {
        Debug.Log("didDismissMoreApps: " + location);
        CloseCollider();
    }

    private void didDisplayMoreApps(ChartboostSDK.CBLocation location) {
        Debug.Log("didDisplayMoreApps: " + location);
        ShowCollider();
    }

    private void didDismissInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didDismissInterstitial: " + location);
        CloseCollider();
    }

    private void didDisplayInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didDisplayInterstitial: " + location);
        ShowCollider();
    }

    public void ShowCollider()
    {
        BgCollider.SetActive(true);
    }

    public void CloseCollider()
    {
        BgCollider.SetActive(false);
    }

    /// <summary>
    /// Acts only when the settings panel sits above local y 0; a zero duration makes Toggle snap it
    /// back at once, and RecoverTweenPosDuration restores 0.1 seconds.
    /// </summary>
    public void HideSetPanel()
    {
        if (m_SetPanel.localPosition.y > 0)
        {
            m_TweenPos.duration = 0f;
            m_TweenPos.Toggle();
        }
        
    }

    public void RecoverTweenPosDuration()
    {
        m_TweenPos.duration = 0.1f;
    }

    #region 游戏模式点击接口
    /// <summary>
    /// Invoke finds OnClick_PlayGame by name 0.02 seconds after the panel collapses, so renaming
    /// that method silently breaks this button.
    /// </summary>
    public void OnClick_ManualPlayGame()
    {
        HideSetPanel();
        Invoke("OnClick_PlayGame", 0.02f);
    }
    /// <summary>
    /// 三个按钮
    /// 生存模式 和 关卡模式 自定义按钮
    /// 挑战模式 暂定
    /// </summary>
    public void OnClick_PlayGame()
    {
        windowMain.SetActive(false);
        HideWindowMain();
        InitModeSelcetWindowUI();

        // Without the daily login gift collected, the method stops after hiding the title screen
        // and refreshing badges, and mode select stays hidden.
        Debug.LogWarning("当前每日登录礼包领取状况 : " + GameRunningData.m_pInstance.m_bIsGot);
        if (GameRunningData.m_pInstance.m_bIsGot == false)
        {
            return;
        }

        windowSelectSceneBG.SetActive(true);
        windowSelectModeScene.SetActive(true);

 
        // An interstitial is shown if one is cached; otherwise one is requested so a later visit
        // can show it.
        if (GameRunningData.m_pInstance.m_bIsGiftBought == false)
        {
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }
        
    }

    private void HideWindowMain()
    {
        // OnAnimStay uses DontRequireReceiver, so a logo without that handler is fine; AnimBegin
        // in ShowWindowMain uses the default and logs an error when nothing handles it.
        m_Logo.SendMessage("OnAnimStay", SendMessageOptions.DontRequireReceiver);
        m_Logo.SetActive(false);
        windowMain.SetActive(false);       
    }
    private void ShowWindowMain()
    {
        windowMain.SetActive(true);
        m_Logo.SetActive(true);
        m_Logo.SendMessage("AnimBegin");
    }


    /// <summary>
    /// 跳转ChartBoost的更多游戏
    /// </summary>
    public void OnClick_MoreGame()
    {
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }

    public void OnClick_TopAds()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.SolreMex.StoneDefense_GP");
    }

    /// <summary>
    /// Hooked to VolumeController.delegate_RefreshSwitchState; the red line is shown exactly when
    /// GameRunningData forbids changing the volume.
    /// </summary>
    public void RefreshVolumeSwitchState()
    {
        if (GameRunningData.m_pInstance.m_bCanChangeVolume)
        {
            m_RedLineWithVolumeSwitch.SetActive(false);
        }
        else
        {
            //关闭设置面板时 刷新音量提示红绳状态
            m_RedLineWithVolumeSwitch.SetActive(true);
        }
    }

    /// <summary>
    /// 同时隐藏了上层的界面和logo节点
    /// </summary>
    public void OnClick_ShowStaff()
    {
        // The main window and logo are hidden even when the staff list has no Animator, in which
        // case nothing replaces them.
        windowMain.SetActive(false);
        m_Logo.SetActive(false);
        if (m_StaffAnimator != null)
        {
            m_StaffList.SetActive(true);
            m_StaffAnimator.SetBool("hide", false);
            m_StaffAnimator.SetBool("show", true);
        }
    }

    /// <summary>
    /// 同时显示了上层的界面 logo节点
    /// </summary>
    public void OnClick_HideStaff()
    {
        // Without an Animator the staff list is left as it is, but the main window and logo still
        // return.
        if (m_StaffAnimator != null)
        {
            m_StaffList.SetActive(false);
            m_StaffAnimator.SetBool("show", false);
            m_StaffAnimator.SetBool("hide", true);
        }
        windowMain.SetActive(true);
        m_Logo.SetActive(true);
    }

    #endregion

    #region 界面返回接口

    /// <summary>
    /// Closes every window under mode select while leaving mode select, its background and the
    /// treasure button untouched.
    /// </summary>
    private void CloseAllWindowUnderModeSelect()
    {
        //关闭下面所有界面
        windowSroryMode.SetActive(false);
        windowBG_Items.SetActive(false);
        windowShop.SetActive(false);
        windowUpgade.SetActive(false);
        windowCurrencyShop.SetActive(false);
    }

    private void CloseAllWindowWithModeSelct()
    {
        //关闭下面所有界面
        //关闭Mode界面
        CloseAllWindowUnderModeSelect();
        windowSelectModeScene.SetActive(false);
    }

    /// <summary>
    /// 关闭当前窗口 这个是子界面直接返回主界面时调用
    /// </summary>
    public void OnClick_ReturnBack()
    {
        // From mode select this goes back to the title screen; from any window under it, it
        // returns to mode select and redraws the star total and badges.
        if (windowSelectModeScene.activeSelf)
        {
            windowSelectSceneBG.SetActive(false);
            //回到主界面
            ShowWindowMain();
            return;
        }
        //关闭下面所有
        CloseAllWindowUnderModeSelect();
        windowSelectModeScene.SetActive(true);
        treasureButton.SetActive(true);

        //刷新红色提示
        InitModeSelcetWindowUI();
    }

    #endregion

    #region 界面初始化功能

    /// <summary>
    /// 打开剧情模式
    /// </summary>
    public void Open_StoryModeWindow()
    {
        //关闭mode窗口
        windowSelectModeScene.SetActive(false);
        windowSroryMode.SetActive(true);

        // Marks the first unrated level, pushes every rating to its button, then may offer the
        // gift window.
        ShowCurrentMaxLevel();

        OnClick_ShowLevelRate();

        RandomShowGiftWindow();        
    }

    private void ShowCurrentMaxLevel()
    {
        // Reparents the marker under the button of the first unrated level and zeroes its local
        // position so it sits on that button; m_LevelButtons needs an entry for every index
        // GetHighestLevel can return.
        m_CurrentMaxLvl.parent = m_LevelButtons[GetHighestLevel()].transform;
        m_CurrentMaxLvl.localPosition = Vector3.zero;
    }


    /// <summary>
    /// 产生0-1的随机数 60%的概率是不会弹出已购买的窗口 
    /// 40%的概率弹出已购买窗口
    /// </summary>
    private void RandomShowGiftWindow()
    {
        if (GameRunningData.m_pInstance.m_bIsGiftBought == true)
        {
            return;
        }
        // Reseeds Unity's Random from a fresh Guid hash on each call; rolls above 0.4 return, so
        // the gift window appears about 40 percent of the time.
        Random.seed = System.Guid.NewGuid().GetHashCode();
        if (Random.Range(0f, 1f) > 0.4f)
        {
            //不在弹窗
            return;
        }
        if (delegate_ShowGiftWindow != null)
        {
            delegate_ShowGiftWindow();
        }
    }

    /// <summary>
    /// 初始化选择模式窗口的UI元素 包括 星星数量 合成石红色提示功能
    /// </summary>
    private void InitModeSelcetWindowUI()
    {
        InitStarDataLbl();
        RefreshRedNotice();
    }

    /// <summary>
    /// 初始化星星数量
    /// </summary>
    private void InitStarDataLbl()
    {
        m_nStarNums = 0;
        // 96 levels at up to three stars each make the 288 maximum; ratings 3 and 2 with zeros
        // elsewhere show 5/288.
        for (int i = 0; i < 96; ++i)
        {
            m_nStarNums += GameRunningData.m_pInstance.m_LevelRates[i];
        }
        m_StarDataLbl.text = m_nStarNums + "/" + 288;
    }

    private void RefreshRedNotice()
    {
        InitSkillRedNotice();
        InitShopBtnRedNotice();
    }

    private void InitSkillRedNotice()
    {
        if (event_SkillNotice != null)
        {
            //如果需求技能点是大于0.代表有可升级的技能点
            ShowSkillNotice(event_SkillNotice());
        }
    }

    private void InitShopBtnRedNotice()
    {
        if (delegate_GetShopBtnNoticeCount != null)
        {
            ShowShopBtnRedNotice(delegate_GetShopBtnNoticeCount());
        }
    }

    private void ResetSkillRedNotice()
    {
        m_SkillRedNotice.SetActive(false);
    }

    /// <summary>
    /// Hiding first means a count of zero or less clears a stale badge; the label text changes only
    /// for a positive count. ShowShopBtnRedNotice follows the same rule.
    /// </summary>
    private void ShowSkillNotice(int kSkillCount)
    {
        ResetSkillRedNotice();
        if (kSkillCount > 0)
        {
            m_SkillRedNotice.SetActive(true);
            m_SkillRedData.text = kSkillCount.ToString();
        }
        
    }

    private void ResetShopRedNotice()
    {
        m_ShopBtnRedNotice.SetActive(false);
    }
    /// <summary>
    /// 显示塔层窗口的红色提示 显示可以购买的塔层件数
    /// </summary>
    /// <param name="kItemCount"></param>
    private void ShowShopBtnRedNotice(int kItemCount)
    {
        ResetShopRedNotice();
        if (kItemCount > 0)
        {
            m_ShopBtnRedNotice.SetActive(true);
            m_ShopBtnRedData.text = kItemCount.ToString();
        }
    }

    /// <summary>
    /// 点击生存模式按钮
    /// </summary>
    public void OnClick_SelecetSurvivalMode()
    {
        if (GameRunningData.m_pInstance.m_LevelRates[23] <= 0)
        {
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
            ShowReminder_SurvivalLocked();
            return;
        }
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
        // GameRunningData carries the survival flag, and for levels the chosen id, into the Game
        // scene; the banner is destroyed before loading it. Survival unlocks once
        // m_LevelRates[23], the 24th rating, is above zero.
        GameRunningData.m_pInstance.m_bIsSurvivalMode = true;

        AdMobAndroid.destroyBanner();
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// 点击生存模式 但是生存模式被锁 提示提示窗口 
    /// </summary>
    private void ShowReminder_SurvivalLocked()
    {
        windowSurvivalModeLocked.SetActive(true);
        Debug.Log("当前生存模式是被锁住的，需要完成24才能开启");
    }

    /// <summary>
    /// 关闭生存模式被锁住的提示窗口
    /// </summary>
    public void OnClick_CloseSurvivalLockedWindow()
    {
        windowSurvivalModeLocked.SetActive(false);
    }

    /// <summary>
    /// 点击关卡从0- 95 的某个关卡
    /// </summary>
    public void OnClick_SelectLevel(int kLevelId)
    {
        //首先判断当前关卡的前一个是否已经完成
        if (kLevelId >= 2 && GameRunningData.m_pInstance.m_LevelRates[kLevelId - 2] == 0)
        {
            // Level ids start at 1 here: level 1 is always playable, and level n needs
            // m_LevelRates[n-2] nonzero, so level 10 checks index 8.
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
            return;
        }
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
        // Update later takes (m_nCurrentSelectLevel - 1) / 24 as the chapter, so level 30 maps to
        // chapter 1 and level 24 to chapter 0.
        GameRunningData.m_pInstance.m_nCurrentSelectLevel = kLevelId;
        GameRunningData.m_pInstance.m_bIsSurvivalMode = false;

        AdMobAndroid.destroyBanner();
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// 显示对应关卡星级
    /// </summary>
    public void OnClick_ShowLevelRate()
    {
        for (int i = 0; i < 96; ++i)
        {
            // Sent by name to 96 buttons, giving button i the rating m_LevelRates[i]; with the
            // default options a button lacking MSG_ShowStarRate logs an error.
            m_LevelButtons[i].SendMessage("MSG_ShowStarRate", GameRunningData.m_pInstance.m_LevelRates[i]);
        }
    }

    /// <summary>
    /// 显示商店窗口
    /// </summary>
    public void OnClick_ShopBtn()
    {
        // An already open shop does nothing. Otherwise the candy and gem labels are set without a
        // prefix, the shop badge is hidden while the shop shows, and only the skill badge is
        // recounted.
        if (windowShop.activeSelf == true && windowBG_Items.activeSelf == true)
        {
            return;
        }
        PreShowItemsWindow();
        m_CandyLbl.text = GameRunningData.m_pInstance.m_nCandyNums.ToString();
        m_GemLbl.text = GameRunningData.m_pInstance.m_nGemNums.ToString();
        windowShop.SetActive(true);
        m_ShopBtnRedNotice.SetActive(false);
        m_ShopUIController.SendMessage("MSG_InitItemUIInfo");

        InitSkillRedNotice();
    }
    /// <summary>
    /// Shared first step for the three item windows: closes mode select and everything under it,
    /// shows the common background and hides the treasure button.
    /// </summary>
    private void PreShowItemsWindow()
    {
        CloseAllWindowWithModeSelct();
        windowBG_Items.SetActive(true);
        treasureButton.SetActive(false);
    }

    /// <summary>
    /// 显示升级窗口
    /// </summary>
    public void OnClick_UpgradeBtn()
    {
        if (windowUpgade.activeSelf == true && windowBG_Items.activeSelf == true)
        {
            return;
        }
        PreShowItemsWindow();
        windowUpgade.SetActive(true);
        m_SkillRedNotice.SetActive(false);
        m_UpgradeUIController.SendMessage("MSG_InitUIInfo");

        // MSG_InitFirst reaches the upgrade controller only on its first opening since this object
        // was created.
        if (m_bIsFirstTimeOpenSkillWindow)
        {
            m_UpgradeUIController.SendMessage("MSG_InitFirst");
            m_bIsFirstTimeOpenSkillWindow = false;
        }

        InitShopBtnRedNotice();
    }

    /// <summary>
    /// 显示宝物窗口
    /// </summary>
    public void OnClick_OpenCurrencyWindow()
    {
        // MSG_InitGitfState is sent only on the first opening; both badges are recounted and the
        // currency labels get an "x " prefix here.
        if (windowCurrencyShop.activeSelf == true)
        {
            return;
        }
        PreShowItemsWindow();
        if (m_bIsFirstTimeOpenCurrencyWindow == true)
        {
            m_CurrencyUIController.SendMessage("MSG_InitGitfState");
            m_bIsFirstTimeOpenCurrencyWindow = false;
        }
        windowCurrencyShop.SetActive(true);
        InitSkillRedNotice();
        InitShopBtnRedNotice();
        string kPreX = "x ";
        m_CandyLbl.text = kPreX + GameRunningData.m_pInstance.m_nCandyNums.ToString();
        m_GemLbl.text = kPreX + GameRunningData.m_pInstance.m_nGemNums.ToString();
    }

    /// <summary>
    /// Escape in Update opens m_WinExit and hides m_Reminder through ShowWinExit; Cancel reverses
    /// that, and Exit quits the application.
    /// </summary>
    public void OnClick_Cancel()
    {
        m_WinExit.SetActive(false);
        m_Reminder.SetActive(true);
    }

    public void OnClick_Exit()
    {
        Application.Quit();
    }

    private void ShowWinExit()
    {
        m_Reminder.SetActive(false);
        m_WinExit.SetActive(true);
    }
    #endregion

    #region 按钮声音事件

    public void OnClick_SoundBtnClick()
    {
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
    }

    public void OnClick_SoundBtnClickFail()
    {
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
    }
    #endregion

    void RegisterEvent()
    {
        
    }

    /// <summary>
    /// Every subscription here is undone in OnDisable, so VolumeController and Chartboost stop
    /// calling back into a disabled or destroyed controller.
    /// </summary>
    void OnEnable()
    {
        VolumeController.delegate_RefreshSwitchState += RefreshVolumeSwitchState;
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
    }

    void OnDisable()
    {
		VolumeController.delegate_RefreshSwitchState -= RefreshVolumeSwitchState;
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
        ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
        
    }
    // Use this for initialization
    void Start() 
    {
        RegisterEvent();
        // GetComponent gives null when the staff list has no Animator, which the staff show and
        // hide methods check for.
        m_StaffAnimator = m_StaffList.GetComponent<Animator>();

        // The banner is created only while the gift is not bought; level and survival launches
        // destroy it before leaving the scene.
        if (GameRunningData.m_pInstance.m_bIsGiftBought == false)
        {
            AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
        }
        
        VolumeController.m_pInstance.InitScript();
        MusicController.m_pInstance.PlayMainSceneBGMusic();

        //确保场景一进来是timesacle为1
        TimeScaleToos.SetTimeScale(1f);
        m_Timer = 0;

        PGIAPManager.m_pIns.RequestProductData();
    }

    

    // Update is called once per frame
    void Update() 
    {
        // Escape is read before the timer guard, so it works on every frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowWinExit();
        }
        if (m_Timer >= CALLBACK_TIME)
        {
            return;
        }
        // Fires only on the frame where the timer crosses CALLBACK_TIME: with 0.2 second frames
        // the timer reads 0, 0.2 and 0.4, fires when 0.4 plus 0.2 reaches 0.5, and every later
        // frame returns above.
        if (m_Timer < CALLBACK_TIME && m_Timer + Time.deltaTime >= CALLBACK_TIME)
        {
            // 0 shows the title screen, 1 the story map, 2 the shop and 3 the upgrade window; any
            // other value opens nothing.
            switch (GameRunningData.m_pInstance.m_nWhichWindow)
            {
                case 0:
                    ShowWindowMain();
                    Debug.Log("显示主界面");
                    break;
                case 1:
                    WaitAndOpenStoryModeWindow();
                    if (delegate_RefreshChapter != null)
                    {
                        if (GameRunningData.m_pInstance.m_bIsSurvivalMode == false)
                        {
                            // Chapters hold 24 levels each, so level 49 passes m_Chapters[2];
                            // survival runs skip the chapter refresh.
                            delegate_RefreshChapter(m_Chapters[(GameRunningData.m_pInstance.m_nCurrentSelectLevel - 1) / 24], Vector3.zero);
                        }
                    }
                    break;
                case 2:
                    WaitAndOpenShopWindow();
                    break;
                case 3:
                    WaitAndOpenUpgradeWindow();
                    break;
                default:
                    break;
            }
        }
        m_Timer += Time.deltaTime;
    }

    /// <summary>
    /// Each WaitAndOpen method first runs OnClick_PlayGame to hide the title screen and refresh
    /// badges, then opens its own window on top.
    /// </summary>
    public void WaitAndOpenStoryModeWindow()
    {
        OnClick_PlayGame();
        Open_StoryModeWindow();
    }

    public void WaitAndOpenShopWindow()
    {
        OnClick_PlayGame();
        OnClick_ShopBtn();
    }

    public void WaitAndOpenUpgradeWindow()
    {
        OnClick_PlayGame();
        OnClick_UpgradeBtn();
    }

    /// <summary>
    /// 获取最高进度的关卡
    /// </summary>
    /// <returns></returns>
    int GetHighestLevel()
    {
        // Returns the index of the first zero rating, or 95 when all are rated; ratings 3, 1, 0
        // give 2. This index is one less than the matching 1-based level id.
        int kLevel = GameRunningData.m_pInstance.m_LevelRates.Length;
        int kIndex = -1;
        for (int i = 0; i < kLevel; ++i)
        {
            if (GameRunningData.m_pInstance.m_LevelRates[i] == 0)
            {
                kIndex = i;
                break;
            }
        }
        if (kIndex == -1)
        {
            kIndex = 95;
        }
        return kIndex;
    }

}
