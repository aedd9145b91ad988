/*
 * Drives the currency shop UI. Each buy handler maps a 1-based pack index to a product number and
 * asks PGIAPManager to bill it. On success it grants candies or gems through
 * MainSceneCurrencyShop, refreshes the count labels and shows a reward notice; on failure it opens
 * the fail window. Billing, restore and store-connection events arrive through PGIAPManager static
 * events hooked in OnEnable, and they toggle the processing and notice windows. Other controllers
 * reach this one through static delegates set in Start, which open the mystery gift window or a
 * window recommending the first pack that covers a shortfall.
 */
using UnityEngine;
using ChartboostSDK;

public class CurrencyUIController : MonoBehaviour
{
	public GameObject m_MysteryGiftWindow;
	public GameObject m_ReminderWindow;
	public UILabel m_ReminderLbl;
	
	public GameObject m_RecommendItemWin;
	public UILabel m_RecommendTitleLbl;
	public UILabel m_RecommendContentLbl;
	   
	public UILabel m_CandyNum;
	public UILabel m_GemNum;
	
	public GameObject m_MysterySprite;
	public GameObject m_SpecialSprite;
	public UILabel m_DeletedPrice_Gift;
	public UILabel m_CurrentPrice_Gift;
	
	public GameObject m_ReminderFailWindow;
	public GameObject m_ProcessingWindow;
	public GameObject m_NothingRestoreWindow;
	public GameObject m_CannotConnectToStoreWindow;
	public GameObject m_RestoreSuccessWindow;
	
	public enum BUY_ITEM_TYPE
	{
		GIFT = 0,
		CANDY =1,
		GEM =2,
	}
	
	/// <summary>
	/// Combined pack index from GetNeedBuyItem: 1–3 are candy packs and 4–6 are gem packs. It stays
	/// -1 until a recommendation window has been opened.
	/// </summary>
	private int m_RecommendItemIndex = -1;
	
	//点击支付按钮后的回调接口
	public void OnClick_BuyCandyItem(int kItemIndex)
	{
		if (kItemIndex > 3)
		{
			Debug.LogError("没有这个道具");	
			return;
		}
		
		// Candy packs 1..3 are billed as product numbers 3..5 (index + 2), and the same 1-based
		// index reads the amount from CANDY_ITEMS. For example, pack 2 is product 4 and grants
		// CANDY_ITEMS[1].
		PGIAPManager.m_pIns.BuyItemTrigger(kItemIndex + 2, delegate(PayItem payItem) 
		{ 
			Debug.Log("OnClick_BuyCandyItem Success:" + kItemIndex);
			
			//发放指定道具,刷新金币数量显示
			MainSceneCurrencyShop.GetInstance().GetCandy(Common.CANDY_ITEMS[kItemIndex-1]);
			// Rewritten after the grant so the label shows the new total.
			m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();
			ShowReminderWindow(BUY_ITEM_TYPE.CANDY, kItemIndex);
		},
		delegate(PayItem payItem) 
		{
			Debug.Log("OnClick_BuyCandyItem Failed:" + kItemIndex);
			m_ReminderFailWindow.SetActive(true);
		});	
	}
									
	public void OnClick_BuyGemItem(int kItemIndex)
	{
		if (kItemIndex > 3)
		{
			Debug.LogError("没有这个道具");	
			return;
		}
		//发放指定道具,刷新钻石数量显示
		PGIAPManager.m_pIns.BuyItemTrigger(kItemIndex + 5, delegate(PayItem payItem) 
		{ 
			Debug.Log("OnClick_BuyGemItem Success:" + kItemIndex);
			
			MainSceneCurrencyShop.GetInstance().GetGem(Common.GEM_ITEMS[kItemIndex-1]);
			m_GemNum.text = "x " + GameRunningData.m_pInstance.m_nGemNums.ToString();
			ShowReminderWindow(BUY_ITEM_TYPE.GEM, kItemIndex);
		},delegate(PayItem payItem) 
		{
			Debug.Log("OnClick_BuyGemItem Failed:" + kItemIndex);
			m_ReminderFailWindow.SetActive(true);
		});	
	}
	
	public void OnClick_BuyGift()
	{
		// Until the mystery gift is bought, the gift button sells it as product 1. After that the
		// button sells the special gift, product 2, which can be bought again.
		if(!GameRunningData.m_pInstance.m_bIsGiftBought)
		{
			OnClick_Buy_MysteryGift();
		}
		else
		{
			//发放指定道具
			PGIAPManager.m_pIns.BuyItemTrigger(2, delegate(PayItem payItem) 
			{ 	
				Debug.Log("OnClick_BuyGift Success:" + 2);
				// Element 0 of SPECIAL_GIFT goes to GetCandy and element 1 goes to GetGem, the
				// same layout MYSTERY_GIFT uses.
				MainSceneCurrencyShop.GetInstance().GetCandy(Common.SPECIAL_GIFT[0]);
				MainSceneCurrencyShop.GetInstance().GetGem(Common.SPECIAL_GIFT[1]);
				ShowReminderWindow(BUY_ITEM_TYPE.GIFT, 2);
				ProfileManager.GetInstance().SaveGiftProfile();
				Refresh_GiftUI();
			},
			delegate(PayItem payItem) 
			{
				Debug.Log("OnClick_BuyGift Failed:" + 2);
				m_ReminderFailWindow.SetActive(true);
			});				
		}
		// These run as soon as BuyItemTrigger returns, in both branches, so they show whatever
		// counts GameRunningData holds at that moment. The success callbacks refresh both labels
		// again through Refresh_GiftUI.
		m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_GemNum.text = "x " + GameRunningData.m_pInstance.m_nGemNums.ToString();
	}
	
	

	void Start () 
	{
		RegisterEvent();
	}
	
	//支付开始事件
	public void CallBack_BillingStart(PayItem payItem, bool success)
	{
		Debug.Log("CallBack_BillingStart :" + success);
		// Shown when billing starts, and hidden again by CallBack_BillingFinished or
		// CallBack_RestoreResult.
		m_ProcessingWindow.SetActive(true);
	}	

	//支付结束事件
	public void CallBack_BillingFinished(PayItem payItem, bool success)
	{
		Debug.Log("CallBack_BillingFinished :, result:" + success);
		m_ProcessingWindow.SetActive(false);
	}	
	
	//无法连接到GooglePlay
	public void CallBack_CannotConnectStore()
	{
		Debug.Log("CallBack_CannotConnectStore");	
		m_CannotConnectToStoreWindow.SetActive(true);
	}

	
	//恢复结束事件
	public void CallBack_RestoreResult(params string[] strs)
	{
		// Only the first string is read, so strs needs at least one element. A value starting with
		// "True" counts as a restored purchase, and anything else opens the nothing-to-restore
		// window.
		Debug.Log("CallBack_RestoreResult :" + strs[0]);
		m_ProcessingWindow.SetActive(false);
		
		if (strs[0].StartsWith("True"))
		{
			
		}
		else
		{
			Debug.Log("CallBack_RestoreResult : false");	
			m_NothingRestoreWindow.SetActive(true);
			
		}
	}	
	
	
	//----------------------------------------------------------
	
	//刷新 特殊礼包的UI
	private void Refresh_GiftUI()
	{
		// Swaps the gift slot from the mystery artwork to the special gift artwork, writes fixed
		// price labels and then refreshes both currency counts.
		m_MysterySprite.SetActive(false);
		m_SpecialSprite.SetActive(true);
		
		m_DeletedPrice_Gift.text = "$5.99";
		m_CurrentPrice_Gift.text = "$4.99";
		
		m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_GemNum.text = "x " + GameRunningData.m_pInstance.m_nGemNums.ToString();
	}

	public void MSG_InitGitfState()
	{
		// When the loaded flag says the gift was bought, the special gift layout is restored;
		// otherwise the mystery layout stays as it is.
		if(GameRunningData.m_pInstance.m_bIsGiftBought)
		{
			Refresh_GiftUI();
		}
	}
	
	
	public void Show_MysteryGiftWindow()
	{
		MainSceneSoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");
		m_MysteryGiftWindow.SetActive(true);
	}
	
	public void OnClick_Cancel()
	{
		m_MysteryGiftWindow.SetActive(false);
	}
	
	public void OnClick_Buy_MysteryGift()
	{
		// The offer window closes before billing starts, and is closed again on success.
		m_MysteryGiftWindow.SetActive(false);
		//发放指定道具
		PGIAPManager.m_pIns.BuyItemTrigger(1, delegate(PayItem payItem) 
		{ 
			Debug.Log("OnClick_Buy_MysteryGift Success: true");
			MainSceneCurrencyShop.GetInstance().GetCandy(Common.MYSTERY_GIFT[0]);
			MainSceneCurrencyShop.GetInstance().GetGem(Common.MYSTERY_GIFT[1]);
			
			// Once this flag is set, later gift-button clicks sell product 2 and OnClick_Restore
			// reports nothing to restore.
			GameRunningData.m_pInstance.m_bIsGiftBought = true;
			m_MysteryGiftWindow.SetActive(false);
			ShowReminderWindow(BUY_ITEM_TYPE.GIFT, 1);
			ProfileManager.GetInstance().SaveGiftProfile();
			
			Refresh_GiftUI();
			
			// The AdMob banner is removed on this purchase, which matches the NO ADS text that
			// ShowReminderWindow shows for gift index 1.
			AdMobAndroid.destroyBanner();	
		},
		delegate(PayItem payItem) 
		{
			Debug.Log("OnClick_Buy_MysteryGift Failed:" + 1);
			m_ReminderFailWindow.SetActive(true);
			
		});
	}
	
	
	

	
	//这里需要根据需要购买的量去查找需要购买道具的类型和下标
	private int GetNeedBuyItem(BUY_ITEM_TYPE kNeedType, int kNeedNum)
	{
		// Scans packs in array order and returns the first one whose amount is at least kNeedNum:
		// candy packs give 1–3 and gem packs give 4–6. If no pack covers the need, the last pack
		// (3 or 6) is chosen. For example, if only the third gem pack covers it, i = 2 gives 6.
		// Any other type returns 0.
		int tIndex = 0;
		if (kNeedType == BUY_ITEM_TYPE.CANDY)
		{
			for (int i=0; i<3; i++)
			{
				if (Common.CANDY_ITEMS[i] >= kNeedNum)
				{
					tIndex = i +1;
					break;
				}
			}
			if (tIndex == 0)
			{
				tIndex = 3;	
			}
		}
		else if (kNeedType == BUY_ITEM_TYPE.GEM)
		{
			for (int i=0; i<3; i++)
			{
				if (Common.GEM_ITEMS[i] >= kNeedNum)
				{
					tIndex = i + 4;
					break;
				}
			}
			if (tIndex == 0)
			{
				tIndex = 6;	
			}
		}
		else
		{
			Debug.LogError("没有这种东西！");	
		}
		
		return tIndex;
	}
	
	
	public void OpenRecommendItemWin(BUY_ITEM_TYPE kNeedType, int kNeedNum)
	{
		// Storing the index lets OnClick_BuyRecommendItem buy the same pack the text names. Candy
		// uses index - 1 and gem uses index - 4 to read the amount and price arrays.
		int tCanBuyIndex = GetNeedBuyItem(kNeedType, kNeedNum);
		
		m_RecommendItemIndex = tCanBuyIndex;
		
		string tString = "";
		
		string tContentString = "";
		if (kNeedType == BUY_ITEM_TYPE.CANDY)
		{
			tString = "NOT ENOUGH CANDIES!";
			tContentString = "You need " + kNeedNum + " more candies\n" +
				"to complete your purchase.\n" +
				"Buy " + Common.CANDY_ITEMS[tCanBuyIndex-1] + " more for $" + Common.CANDY_PRICES[tCanBuyIndex-1] + ".";
		}
		else if (kNeedType == BUY_ITEM_TYPE.GEM)
		{
			tString = "NOT ENOUGH GEMS!";
			tContentString = "You need " + kNeedNum + " more gems\n" +
				"to complete your purchase.\n" +
				"Buy " + Common.GEM_ITEMS[tCanBuyIndex-4] + " more for $" + Common.GEM_PRICES[tCanBuyIndex-4] + ".";
		}
		else
		{
			Debug.LogError("没有这种东西！");	
		}
		
		// For a GIFT type both strings stay empty.
		m_RecommendTitleLbl.text = tString;
		m_RecommendContentLbl.text = tContentString;
		
		m_RecommendItemWin.SetActive(true);
		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
	}
	
	public void OnClick_BuyRecommendItem()
	{
		// Splits the combined index back apart: 1–3 go to the candy handler unchanged, and 4–6
		// become gem packs 1–3. For example, 5 buys gem pack 2.
		if (m_RecommendItemIndex <= 3)
		{
			OnClick_BuyCandyItem(m_RecommendItemIndex);
		}
		else
		{
			OnClick_BuyGemItem(m_RecommendItemIndex - 3);
		}
		
		// The window closes right after the purchase is requested, without waiting for its result.
		OnClick_CloseRecommendWin();
	}
	
	public void OnClick_CloseRecommendWin()
	{
		m_RecommendItemWin.SetActive(false);
	}

	private void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, so a disabled controller
		// receives no billing or Tapjoy callbacks.
		PGIAPManager.OnBillingStart += CallBack_BillingStart;
		PGIAPManager.OnBillingFinished += CallBack_BillingFinished;
		PGIAPManager.OnRestoreFinished += CallBack_RestoreResult;
		PGIAPManager.OnCannotConnectStore += CallBack_CannotConnectStore;
		TapjoyManager.OnReminderTapJoyWindow += CallBack_ReminderTapJoyWindow;
	}
	
	private void OnDisable()
	{
		PGIAPManager.OnBillingStart -= CallBack_BillingStart;
		PGIAPManager.OnBillingFinished -= CallBack_BillingFinished;
		PGIAPManager.OnRestoreFinished -= CallBack_RestoreResult;
		PGIAPManager.OnCannotConnectStore -= CallBack_CannotConnectStore;
		TapjoyManager.OnReminderTapJoyWindow -= CallBack_ReminderTapJoyWindow;
	}
	
	private void RegisterEvent()
	{
		// Plain assignment rather than +=, so this controller replaces any handler already stored
		// in these static delegates. The upgrade and shop controllers both lead to
		// OpenRecommendItemWin.
		MainGameUIController.delegate_ShowGiftWindow = new MainGameUIController.Delegate_ShowGiftWindow(Show_MysteryGiftWindow);
		UpgradeUIController.delegate_OpenRecommendWin = new UpgradeUIController.Delegate_OpenRecommendWin(OpenRecommendItemWin);//当用户想升级却没有足够金额的时候弹出推荐购买窗口
		ShopUIController.delegate_ShowRecommendWin = new ShopUIController.Delegate_ShowRecommendWin(OpenRecommendItemWin);//当用户想购买但是没有足够金额时弹出推荐购买窗口
	}
	
	
	
	public void ShowReminderWindow(BUY_ITEM_TYPE kType, int kIndex)
	{
		string tString = string.Empty;
		if (kType == BUY_ITEM_TYPE.GIFT)
		{
			// Gift index 1 is the mystery gift and 2 is the special gift; any other gift index
			// leaves the label empty.
			if (kIndex == 1)
			{
				tString = "You just actived NO ADS.\n" +
					"And obtained 1500 candies\n" +
					"& 15 gems.\n" +
					"Have fun!";
			}
			else if (kIndex == 2)
			{
				tString = "You just obtained 3000\n" +
					"candies & 30 gems.\n" +
					"Have fun!";
			}
		}
		else if (kType == BUY_ITEM_TYPE.CANDY)
		{
			// Candy and gem indices are 1-based here, as in the buy handlers.
			tString = "You just obtained\n" + Common.CANDY_ITEMS[kIndex-1]+ " candies.\n" +
				"Have fun!";
		}
		else if (kType == BUY_ITEM_TYPE.GEM)
		{
			tString = "You just obtained\n" + Common.GEM_ITEMS[kIndex-1] + " gems.\n" +
				"Have fun!";
			
		}
		
		m_ReminderLbl.text = tString;
		m_ReminderWindow.SetActive(true);
		MainSceneSoundController.m_pInstance.PlaySoundByName("Window_Prize_Money");
	}
	
	public void CallBack_ReminderTapJoyWindow(int size)
	{
		Debug.Log("CallBack_ReminderTapJoyWindow Success:" + size);

		// The Tapjoy reward is always candies, with size as the amount. The gem label is left
		// alone and no sound is played.
		MainSceneCurrencyShop.GetInstance().GetCandy(size);
		
		m_CandyNum.text = "x " + GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_ReminderLbl.text = "Tapjoy:You just obtained\n" + size + " candies .\n" +
			   "Have fun!";
		m_ReminderWindow.SetActive(true);
	}
	
	public void OnClick_CloseReminderWindow()
	{
		// Shared close handler that hides every notice window at once, including the processing
		// window, whichever one is showing.
		m_ReminderWindow.SetActive(false);
		m_ReminderFailWindow.SetActive(false);
		m_ProcessingWindow.SetActive(false);
		m_NothingRestoreWindow.SetActive(false);
		m_CannotConnectToStoreWindow.SetActive(false);
		m_RestoreSuccessWindow.SetActive(false);
	}
	
	
	public void OnClick_MoreGames()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}
	
	public void OnClick_Restore()
	{
		Debug.Log("OnClick_Restore");
		//如果没有礼包记录，那么就走一遍查询（恢复）
		if (GameRunningData.m_pInstance.m_bIsGiftBought)
		{
			m_NothingRestoreWindow.SetActive(true);
			return;
		}
		m_ProcessingWindow.SetActive(true);
		// The success path repeats the mystery gift purchase: grant, flag, reminder, save and
		// banner removal. CallBack_RestoreResult hides the processing window shown above.
		PGIAPManager.m_pIns.RestoreProduct(delegate(PayItem payItem) 
		{ 
			Debug.Log("OnClick_Buy_MysteryGift Success: true");
			MainSceneCurrencyShop.GetInstance().GetCandy(Common.MYSTERY_GIFT[0]);
			MainSceneCurrencyShop.GetInstance().GetGem(Common.MYSTERY_GIFT[1]);
			
			GameRunningData.m_pInstance.m_bIsGiftBought = true;
			m_MysteryGiftWindow.SetActive(false);
			ShowReminderWindow(BUY_ITEM_TYPE.GIFT, 1);
			ProfileManager.GetInstance().SaveGiftProfile();
			
			Refresh_GiftUI();
			
			AdMobAndroid.destroyBanner();	
		},
		delegate(PayItem payItem) 
		{
			Debug.Log("OnClick_Buy_MysteryGift Failed:" + 1);
		});
	}
	
}
